/*
 * Spell power modifier that, in the per-spell step, adds the base power of the chain's first
 * attachment once for each bonus mana card, and passes the chain total through unchanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl
{
    public class BonusManaSpellPowerModifier : ISpellPowerModifier
    {
        private readonly ObscuredInt bonusManaCards;

        public BonusManaSpellPowerModifier(ObscuredInt bonusManaCards)
        {
            this.bonusManaCards = bonusManaCards;
        }

        /// <summary>
        /// Example: base power 5 with 2 bonus cards turns a spell power of 10 into 10 + 5 * 2 = 20;
        /// zero cards add nothing.
        /// </summary>
        public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
        {
            // spellChain.First and its Attachment must be non-null here.
            ObscuredInt value = spellChain.First.Attachment.BasePower;
            ObscuredInt bonusManaValue = value * bonusManaCards;
            return spellPower + bonusManaValue;
        }

        public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower)
        {
            return totalSpellPower;
        }
    }
}
