/*
 * Spell power modifier that leaves each per-spell value alone and scales only the chain total by a
 * fixed integer factor.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl
{
    public class MultiplierSpellPowerModifier : ISpellPowerModifier
    {
        private readonly ObscuredInt multiplier;

        public MultiplierSpellPowerModifier(ObscuredInt multiplier)
        {
            this.multiplier = multiplier;
        }

        public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
        {
            return spellPower;
        }

        /// <summary>
        /// Example: a factor of 2 turns a total of 25 into 50, and a factor of 0 zeroes it; the
        /// unmodified total is not used.
        /// </summary>
        public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower)
        {
            return totalSpellPower * multiplier;
        }
    }
}
