/*
 * Starts the quest in the second map slot and speeds it up with gems. Without enough gems the tap
 * opens the buy currency dialog and leaves the gems at 50 and the quest running. With the 50000
 * from the cheat the quest finishes, and the rewards dialog shows the Druid unlocked.
 */
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using TMPro;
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
                // The reward is read before the speed-up, so its state can be checked afterwards.
                var quest = menu.Profile.MapSlots[1].ActiveMapReward;

                // the second quest's speed-up costs more gems than the player has
                Tap(StartQuest(menu, 1), "SpeedUp");
                menu.Start.Run(1f);

                // The call's result is unused; the step only needs the buy currency dialog in
                // front.
                menu.Foreground<BuyCurrencyDialog>();
                Assert.Equal(50, (int)menu.Profile.HardCurrency);
                Assert.Equal(MapReward.ERewardStates.Running, quest.GetState());
            }
        }

        [Fact]
        public void SecondQuestsRunesReachTheDruidsPriceAndTheRewardsDialogShowsHimUnlocked()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                // the player has the gems of the cheat, then speeds up the second quest, whose ten runes are the Druid's price
                Cheat(menu, "SetAllCurrenciesTo50000");
                Tap(StartQuest(menu, 1), "SpeedUp");
                menu.Start.Run(1f);

                var unlocked = menu.Foreground<RewardsDialog>().GetComponentInChildren<UnlockedHeroesRewardWidget>();
                Assert.Equal("Druid", unlocked.GetComponentsInChildren<TextMeshProUGUI>().First(text => text.name == "Name").text);
                var druid = menu.Profile.Characters.Single(hero => hero.CharacterDefinition.Id == 2);
                // Hero 2 ends unlocked with 0 runes left, checked together as one tuple.
                Assert.Equal((false, 0), (druid.IsLocked(), druid.Runes.Value));
            }
        }
    }
}
