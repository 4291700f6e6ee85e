/*
 * Baseline spell power modifier: the per-spell step adds the base power of the chain's first
 * attachment, and the total step returns the total as given.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl
{
    public class DefaultSpellPowerModifier : ISpellPowerModifier
    {
        /// <summary>
        /// Example: a running power of 7 and a base power of 4 give 11.
        /// </summary>
        public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
        {
            ObscuredInt value = spellChain.First.Attachment.BasePower;
            return spellPower + value;
        }

        public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower)
        {
            return totalSpellPower;
        }
    }
}
