using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Game.Tests.Match;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class LostMatchRewardTests
    {
        /// <summary>
        /// A PvP match, played offline against a bot, in which the player makes no move: the bot wins,
        /// the game asks the server for the match reward all the same, and the kept player comes back
        /// with the currencies, stage points and wins it had.
        /// </summary>
        [Fact]
        public void LostPvPMatchEarnsNothing()
        {
            using (var scene = new MatchScene())
            {
                scene.Load("GameModes/PvP");
                var profile = GlobalContext.GetModel<IGameState>().Profile;
                int[] Kept() => new int[] { profile.SoftCurrency, profile.HardCurrency, profile.StagePoints, profile.WinCountRewardVictoryCount.Value };
                var before = Kept();
                MatchResultVO result = null;
                var answered = false;
                GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(p => answered = true);

                Assert.True(scene.FramesUntil(() => answered, 5000));

                Assert.Same(scene.Opponent, result.Winner);
                Assert.Equal(before, Kept());
                scene.AssertNoException();
            }
        }
    }
}
