/*
 * Defines an asset that builds a spell-break power modifier for a spell entry attachment, using
 * the integer it was configured with.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions.SpellPowerModifier
{
    [CreateAssetMenu(fileName = "SpellPowerModifier_", menuName = "SuperSpellSaga/Spells/Modifier/Spell Breaker Bonus", order = 1)]
    public class SpellBreakerSpellPowerModifierDefinition : ASpellPowerModifierDefinition
    {
        [SerializeField]
        private ObscuredInt modifier = 1;

        /// <summary>
        /// Builds a new modifier on each call; this constructor takes the attachment first and the
        /// value second, unlike the duplicate-match modifier.
        /// </summary>
        public override SpellPowerModifiers.api.ISpellPowerModifier GetModifier(SpellEntryAttachment spellEntryAttachment)
        {
            return new SpellBreakSpellPowerModifier(spellEntryAttachment, modifier);
        }
    }
}
