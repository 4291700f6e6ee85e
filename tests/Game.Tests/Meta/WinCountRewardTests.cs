using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Xunit;

namespace Game.Tests.Meta
{
    public class WinCountRewardTests
    {
        [Fact]
        public void RewardChargesAfterItsCooldownUntilEnoughWinsMakeItCollectable()
        {
            var cooldown = WinCountRewardHelper.CooldownDuration;
            var wins = WinCountRewardHelper.RequiredWinCount;

            Assert.Equal(EWinCountRewardStates.Cooldown, WinCountRewardHelper.GetState(cooldown - 1, wins));
            Assert.Equal(EWinCountRewardStates.Charging, WinCountRewardHelper.GetState(cooldown, wins - 1));
            Assert.Equal(EWinCountRewardStates.Collectable, WinCountRewardHelper.GetState(cooldown, wins));
        }
    }
}
