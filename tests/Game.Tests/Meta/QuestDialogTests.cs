using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using TMPro;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class QuestDialogTests
    {
        [Fact]
        public void QuestStartedWithAHeroFromItsSlotIsSpedUpForItsPriceAndItsRewardShown()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var quest = menu.Profile.MapSlots[0].ActiveMapReward;

                // the player taps the quest's slot on the map, the Mage in the hero list, then start
                var details = StartQuest(menu, 0);
                Assert.Equal(MapReward.ERewardStates.Running, quest.GetState());
                Assert.Same(quest, menu.Profile.GetRunningQuest(menu.Profile.ActiveCharacter));

                // the speed-up is paid with gems; the rewards dialog shows the quest's reward
                Tap(details, "SpeedUp");
                menu.Start.Run(1f);
                Assert.Equal(45, (int)menu.Profile.HardCurrency);
                Assert.Equal(520, (int)menu.Profile.SoftCurrency);
                // the server fills the slot again with a quest not started yet
                Assert.Equal(MapReward.ERewardStates.NotStarted, menu.Profile.MapSlots[0].ActiveMapReward.GetState());
                // the slot's widget, kept for the new quest, no longer shows the Mage who went on the old one
                Assert.All(Object.FindObjectsOfType<QuestSlotRewardWidget>(), widget => Assert.False(widget.GetComponentInChildren<HeroAnchor>().HasHero));
                // the rewards dialog's quest intro names the Mage, who went on the quest
                Assert.Equal("Mage gained experience", menu.Foreground<RewardsDialog>().GetComponentInChildren<QuestRewardIntro>().GetComponentInChildren<TextMeshProUGUI>().text);
                // the intro hides; the player taps to see every reward at once
                var rewards = menu.Foreground<RewardsDialog>().GetComponentInChildren<CurrenciesRewardWidget>();
                ((IPointerDownHandler)rewards).OnPointerDown(new PointerEventData(EventSystem.current));
                Assert.Equal("x20", rewards.GetComponentInChildren<CurrencyRewardCell>().GetComponentInChildren<TextMeshProUGUI>().text);
                // the next tap hides the coins; the quest's spell points follow, a new spell for the Mage
                ((IPointerDownHandler)rewards).OnPointerDown(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                var spellPoints = menu.Foreground<RewardsDialog>().GetComponentInChildren<SpellPointsRewardWidget>();
                Assert.Contains(spellPoints.GetComponentsInChildren<TextMeshProUGUI>(), text => text.text == "New spell!");
                // the quest's spell points unlock the Mage's fourth spell
                var spark = menu.Profile.ActiveCharacter.SpellTree.GetSpell(4);
                Assert.Equal((1, 5), ((int)spark.Level, (int)spark.SpellPoints));
            }
        }
    }
}
