/*
 * Defines an asset that builds a duplicate-match multiplier power modifier for a spell entry
 * attachment, using the integer it was configured with.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions.SpellPowerModifier
{
    [CreateAssetMenu(fileName = "SpellPowerModifier_", menuName = "SuperSpellSaga/Spells/Modifier/DuplicateMatch", order = 1)]
    public class DuplicateMatchSpellPowerModifierDefinition : ASpellPowerModifierDefinition
    {
        [SerializeField] 
        private ObscuredInt modifier = 1;     

        /// <summary>
        /// Builds a new modifier on every call, tying the configured value (default 1) to the given
        /// attachment; no instance is cached in the asset.
        /// </summary>
        public override SpellPowerModifiers.api.ISpellPowerModifier GetModifier(SpellEntryAttachment spellEntryAttachment)
        {            
            return new DuplicateMatchMultiplierSpellPowerModifier(modifier, spellEntryAttachment);
        }
    }
}
