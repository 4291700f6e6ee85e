/*
 * Spell power modifier that adds a constant plus the base power of the chain's first attachment in
 * the per-spell step, and leaves the chain total unchanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl
{
    public class FixedSpellPowerModifier : ISpellPowerModifier
    {
        private readonly ObscuredInt fixedModifier;

        public FixedSpellPowerModifier(ObscuredInt fixedModifier)
        {
            this.fixedModifier = fixedModifier;
        }

        /// <summary>
        /// Example: running power 10, fixed modifier 3 and base power 5 give 18; a negative fixed
        /// modifier lowers the result.
        /// </summary>
        public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
        {
            ObscuredInt value = spellChain.First.Attachment.BasePower;
            return spellPower + fixedModifier + value;
        }

        public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower)
        {
            return totalSpellPower;
        }
    }
}
