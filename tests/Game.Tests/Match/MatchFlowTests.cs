using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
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
    
        private void StartMatch()
        {
            scene.Load();
            GlobalContext.GetSignal<StartMatchSignal>().Dispatch();
            scene.Frames(5);
        }

        [Fact]
        public void SpellChainBecomesACastSpellThatDamagesTheOpponent()
        {
            StartMatch();
            var players = GlobalContext.GetModel<IPlayerModel>().GetPlayers();
            var local = players.First(p => p.IsLocalPlayer);
            var bot = players.First(p => !p.IsLocalPlayer);
            GlobalContext.GetSignal<Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals.PauseBotsSignal>().Dispatch(true);
            var before = (int)bot.Hitpoints;

            MatchScene.Cast(local, MatchScene.FindChain(local, scene.Bolt));
            scene.Frames(40);

            Assert.True((int)bot.Hitpoints < before);
        }
    }
}
