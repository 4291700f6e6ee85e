/*
 * Pairs a spell definition with a level so it can act as an ISpellCard. The card's id and its
 * equality both come from the definition's Id.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs
{
    using Api;

    using CodeStage.AntiCheat.ObscuredTypes;

    using EffectSystem.VOs;

    using UtilityTester.CardDeckSystem.api;

    public class SimpleSpellCard : ISpellCard
    {
        private readonly ObscuredInt level;
        private readonly SpellDefinition spellDefinition;

        public SimpleSpellCard(ObscuredInt level, SpellDefinition spellDefinition)
        {
            this.level = level;
            this.spellDefinition = spellDefinition;
        }

        public ObscuredInt CardId
        {
            get
            {
                return this.spellDefinition.Id;
            }
        }

        public ObscuredInt Level
        {
            get
            {
                return this.level;
            }
        }

        public SpellDefinition SpellDefinition
        {
            get
            {
                return this.spellDefinition;
            }
        }

        /// <summary>
        /// Only the definition Ids are compared, so two cards of the same spell at different levels
        /// count as equal.
        /// </summary>
        public bool Equals(ISpellCard other)
        {
            return this.SpellDefinition.Id == other.SpellDefinition.Id;
        }
    }
}
