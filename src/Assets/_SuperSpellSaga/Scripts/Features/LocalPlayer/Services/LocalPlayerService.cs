/*
 * Gives access to the card deck of the GameState passed to the constructor. Both getters return
 * the same CardDeck from that model's current profile, read at call time.
 */
using GameUtilities.Communication.Services.impl;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services
{
    public class LocalPlayerService : AModelService<GameState, IGameState>
    {
        public LocalPlayerService(GameState model) : base(model)
        {
        }

        public ISpellCardDeck GetPlayerDeck()
        {
            return model.CardDeck;
        }

        public ISpellCardDeck GetLocalPlayerDeck()
        {
            return  model.CardDeck;
        }
    }
}
