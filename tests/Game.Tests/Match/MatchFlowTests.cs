using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// A bot match as the game scene runs it: MatchContextComponent installs the match configs and
    /// sends SetupMatchSignal, StartMatchSignal starts it (as MatchLoadingController does once the
    /// match is loaded), and the engine's frames drive its ticks and turns.
    /// </summary>
    [Collection("GlobalContext")]
    public class MatchFlowTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void MatchIsSetUpAndStartedAgainstABot()
        {
            scene.Load();
            scene.Frames(2);

            var players = GlobalContext.GetModel<IPlayerModel>().GetPlayers();
            Assert.Equal(2, players.Count);
            Assert.Contains(players, p => p.IsLocalPlayer);
            Assert.Contains(players, p => !p.IsLocalPlayer && p.PlayerProfile.PlayerType == EPlayerTypes.Bot);

            GlobalContext.GetSignal<StartMatchSignal>().Dispatch();
            scene.Frames(20);

            var state = GlobalContext.GetModel<IMatchStateModel>();
            Assert.True(state.IsMatchRunning);
            Assert.True(state.CurrentTurn >= 3);
        }
    }
}
