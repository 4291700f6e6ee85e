using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Game.Tests.Meta;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class LostMatchRewardTests
    {
        /// <summary>
        /// The map tab's fight button finds no player, so the PvP match is played offline against a
        /// bot, in which the player makes no move: the bot wins, the game asks the server for the
        /// match reward all the same, and the kept player comes back with the currencies, stage
        /// points and wins it had.
        /// </summary>
        [Fact]
        public void LostPvPMatchEarnsNothing()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                int[] Kept()
                {
                    var profile = GlobalContext.GetModel<IGameState>().Profile;
                    return new int[] { profile.SoftCurrency, profile.HardCurrency, profile.StagePoints, profile.WinCountRewardVictoryCount.Value };
                }
                var before = Kept();
                MatchResultVO result = null;
                var answered = false;
                GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(p => answered = answered || result != null);

                Taps.Fight(menu);
                for (var second = 0; second < 500 && !answered; second++)
                {
                    menu.Start.Run(1f);
                }

                Assert.True(PhotonNetwork.offlineMode);
                Assert.False(result.Winner.IsLocalPlayer);
                Assert.Equal(before, Kept());
            }
        }
    }
}
