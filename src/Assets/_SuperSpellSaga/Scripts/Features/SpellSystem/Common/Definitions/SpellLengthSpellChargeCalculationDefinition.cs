/*
 * Computes a spell's charge from the length of the chain it was cast with, scaled and offset by
 * values set in the asset and never below zero.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [CreateAssetMenu(fileName = "SpellChargeCalculation_", menuName = "SuperSpellSaga/Spells/Spell Charge/Spell Length", order = 1)]
    public class SpellLengthSpellChargeCalculationDefinition : ASpellChargeCalculationDefinition
    {
        [SerializeField]
        private ObscuredInt multiplier = 1;

        [SerializeField]
        private ObscuredInt additive = 0;
        /// <summary>
        /// For example, length 4 with multiplier 2 and additive -3 gives 5, while length 1 with
        /// multiplier 1 and additive -3 gives -2 and is clamped to 0.
        /// </summary>
        public override ObscuredInt CalculateSpellCharge(ISpellChain spellChain)        
        {
            return Mathf.Max(spellChain.ChainLength * multiplier + additive, 0);
        }
    }
}
