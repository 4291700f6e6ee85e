/*
 * Builds a fixed bot player for the tutorial from a BotDefinition. It uses a freshly generated id,
 * level 1, Elo 0 and a deck made straight from the definition's spell list. Hitpoints come from
 * the definition rather than from the character level. Like BotMatchParticipant, it dispatches
 * AttachBotToPlayerSignal before returning, but it sets no seed and never marks the player as
 * local.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Entities
{
    public class TutorialBotMatchParticipant : IMatchParticipant
    {
        public IPlayerProfile PlayerProfile { get; private set; }

        private readonly BotDefinition botDefinition;

        public TutorialBotMatchParticipant(BotDefinition botDefinition)
        {
            this.botDefinition = botDefinition;
        }

        public SuperSpellPlayer Create()
        {
            var playerId = GlobalContext.GetService<PlayerIdGenerator>().GenerateId();

            var spellCardDeck = new SpellCardDeck();

            // Each deck entry becomes a SimpleSpellCard built with the fixed value 1, in list
            // order; an empty list yields an empty deck.
            foreach (var spellDefinition in botDefinition.Deck)
            {
                spellCardDeck.Add(new SimpleSpellCard(1, spellDefinition));
            }

            // The display name is the localized character name, not an entry from the fallback
            // name list.
            PlayerProfile = new BotPlayerProfile()
            {
                CharacterLevel = 1,
                CharacterDefinitionId = botDefinition.BotCharacter.Id,
                Elo = 0,
                PlayerId = playerId,
                PlayerName = GlobalContext.GetService<LocalizationService>().GetText(botDefinition.BotCharacter.Details.CharacterName, (string) null),
                Deck = spellCardDeck,
                BotDefinition = botDefinition
            };

            var player = new SuperSpellPlayer(PlayerProfile, botDefinition.BotCharacter, botDefinition.Hitpoints, false);
            GlobalContext.GetSignal<AttachBotToPlayerSignal>().Dispatch(player, botDefinition);
            return player;
        }
    }
}
