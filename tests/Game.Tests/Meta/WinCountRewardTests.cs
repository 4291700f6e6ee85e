/*
 * Checks the win count reward's state rule and its collection on the map. GetState takes the time
 * passed and the win count. Below the cooldown duration it gives Cooldown; at the cooldown with
 * too few wins it gives Charging; with the required wins it gives Collectable. The scene test
 * collects a filled reward and then reads the state back as Cooldown.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class WinCountRewardTests
    {
        [Fact]
        public void RewardChargesAfterItsCooldownUntilEnoughWinsMakeItCollectable()
        {
            var cooldown = WinCountRewardHelper.CooldownDuration;
            var wins = WinCountRewardHelper.RequiredWinCount;

            // One unit below the cooldown gives Cooldown even with all the required wins, so time
            // is checked before wins.
            Assert.Equal(EWinCountRewardStates.Cooldown, WinCountRewardHelper.GetState(cooldown - 1, wins));
            Assert.Equal(EWinCountRewardStates.Charging, WinCountRewardHelper.GetState(cooldown, wins - 1));
            Assert.Equal(EWinCountRewardStates.Collectable, WinCountRewardHelper.GetState(cooldown, wins));
        }

        [Fact]
        public void FilledWinCountRewardIsCollectedOnTheMapAndStartsItsCooldown()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var collect = menu.Foreground<MainDialog>().GetComponentInChildren<WinCountRewardWidget>().GetComponentInChildren<Button>();
                // This first tap comes before enough wins, and hard currency stays at the new
                // player's 50, so the tap grants nothing.
                collect.onClick.Invoke();
                menu.Start.Run(1f);
                Assert.Equal(50, (int)menu.Profile.HardCurrency);

                // enough wins, by cheat; the player taps the reward on the map
                Cheat(menu, "FinishWinCountReward");
                collect.onClick.Invoke();
                menu.Start.Run(2f);

                // Going from 50 to 55, the reward adds 5 gems. A state of Cooldown afterwards
                // means the time passed is back below the cooldown duration.
                Assert.Equal(55, (int)menu.Profile.HardCurrency);
                Assert.Equal(EWinCountRewardStates.Cooldown, WinCountRewardHelper.GetState(
                    menu.Profile.WinCountRewardTimePassed.Value, menu.Profile.WinCountRewardVictoryCount.Value));
            }
        }
    }
}
