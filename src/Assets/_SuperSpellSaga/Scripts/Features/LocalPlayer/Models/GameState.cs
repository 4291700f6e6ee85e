/*
 * Holds the local player's session state: an offline flag and a current profile. The id, name and
 * deck are read from Profile on each access, so they follow whatever profile is assigned, and they
 * throw if Profile is null.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models
{
    public class GameState : IGameState
    {
        public bool IsInOfflineMode { get; set; }
        public PlayerProfileVO Profile { get; set; }
        public PlayerId PlayerId => Profile.PlayerId;
        public ObscuredString PlayerName => Profile.PlayerName;
        public ISpellCardDeck CardDeck => Profile.Deck;
    }
}
