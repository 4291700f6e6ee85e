/*
 * Create-menu asset whose GetModifier returns a new MultiplierSpellPowerModifier on each call,
 * which scales a chain's total spell power by the configured multiplier.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.Definitions
{
    [CreateAssetMenu(fileName = "SpellPower_Modifier", menuName = "SuperSpellSaga/Spells/Spell Power Modifiers/Percentual", order = 1)]
    public class PercentualSpellPowerModifierDefinition : ASpellPowerModifierDefinition
    {
        /// <summary>
        /// Defaults to 1, which leaves totals unchanged; a value of 3 turns a total of 40 into 120.
        /// </summary>
        [SerializeField]
        private ObscuredInt multiplier = 1;

        public override ISpellPowerModifier GetModifier()
        {
            return new MultiplierSpellPowerModifier(multiplier);
        }
    }
}
