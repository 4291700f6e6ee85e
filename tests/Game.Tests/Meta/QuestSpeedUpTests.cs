using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class QuestSpeedUpTests
    {
        [Fact]
        public void SpeedUpThePlayerCannotPayOpensTheBuyCurrencyDialog()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var quest = menu.Profile.MapSlots[1].ActiveMapReward;

                // the second quest's speed-up costs more gems than the player has
                Tap(StartQuest(menu, 1), "SpeedUp");
                menu.Start.Run(1f);

                menu.Foreground<BuyCurrencyDialog>();
                Assert.Equal(50, (int)menu.Profile.HardCurrency);
                Assert.Equal(MapReward.ERewardStates.Running, quest.GetState());
            }
        }
    }
}
