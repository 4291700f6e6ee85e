/*
 * Spell power modifier tied to one spell entry attachment that boosts other chains built on the
 * same spell. The per-spell step passes power through, and only the total step adds a bonus.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl
{
    public class DuplicateMatchMultiplierSpellPowerModifier : ISpellPowerModifier
    {
        private readonly ObscuredInt multiplier;
        private readonly SpellEntryAttachment spellEntryAttachment;

        public DuplicateMatchMultiplierSpellPowerModifier(ObscuredInt multiplier, SpellEntryAttachment spellEntryAttachment)
        {
            this.multiplier = multiplier;
            this.spellEntryAttachment = spellEntryAttachment;
        }

        public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
        {
            return spellPower;
        }

        public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower)
        {
            // The stored attachment's own chain is skipped; the bonus applies only when another
            // SpellEntryAttachment starts the chain and its spell definition Id matches the stored
            // one.
            if(spellChain.First.Attachment != spellEntryAttachment)
            {
                SpellEntryAttachment spellAttachment = spellChain.First.Attachment as SpellEntryAttachment;
                if (spellAttachment != null &&
                    spellAttachment.Spell.SpellDefinition.Id == spellEntryAttachment.Spell.SpellDefinition.Id)
                {
                    // The bonus is based on the unmodified total, so other modifiers do not
                    // compound into it: total 30, unmodified 20 and multiplier 2 give 30 + 40 =
                    // 70.
                    return totalSpellPower + unmodifiedTotalSpellPower * multiplier;
                }
            }

            return totalSpellPower;
        }
    }
}
