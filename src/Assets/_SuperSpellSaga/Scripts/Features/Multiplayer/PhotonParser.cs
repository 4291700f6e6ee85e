/*
 * Converts the game's player profile, deck and spell card objects into their Photon counterparts,
 * working from the profile down. ParsePlayerProfile builds the deck first through ParseCardDeck,
 * which converts the cards one by one in deck order with ParseSpellCard. It then copies the id,
 * name, character and area fields; Elo and hero id come from the active character.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class PhotonParser
    {
        public static PhotonPlayerProfile ParsePlayerProfile(PlayerProfileVO playerProfile)
        {
            return new PhotonPlayerProfile(ParseCardDeck(playerProfile.Deck))
            {
                PlayerId = playerProfile.PlayerId,
                PlayerName = playerProfile.PlayerName,
                Elo = playerProfile.ActiveCharacter.Elo,
                HeroId = playerProfile.ActiveCharacter.Id,
                CharacterDefinitionId = playerProfile.CharacterDefinitionId,
                CharacterLevel = playerProfile.CharacterLevel,
                AreaId = (int)playerProfile.AreaDefinitionId.Value
            };
        }

        public static PhotonSpellCardDeck ParseCardDeck(ISpellCardDeck cardDeck)
        {
            var photonCardDeck = new PhotonSpellCardDeck();
            // An empty deck yields an empty PhotonSpellCardDeck.
            foreach (var spellCard in cardDeck)
            {
                photonCardDeck.Add(ParseSpellCard(spellCard));
            }
            return photonCardDeck;
        }

        public static PhotonSpellCard ParseSpellCard(ISpellCard spellCard)
        {
            var photonSpellCard = new PhotonSpellCard
            {
                CardId = spellCard.SpellDefinition.Id,
                SpellDefinition = spellCard.SpellDefinition,
                Level = spellCard.Level
            };
            return photonSpellCard;
        }
    }
}
