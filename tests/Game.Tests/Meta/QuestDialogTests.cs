using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class QuestDialogTests
    {
        private static void Tap(Component view, string name)
        {
            view.GetComponentsInChildren<Button>(true).First(button => button.name == name).onClick.Invoke();
        }

        [Fact]
        public void QuestStartedWithAHeroFromItsSlotIsSpedUpForItsPriceAndItsRewardShown()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var map = menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>();
                var quest = menu.Profile.MapSlots[0].ActiveMapReward;

                // the player taps the quest's slot on the map, the Mage in the hero list, then start
                map.AreaMapWidget.GetSlotWidget((int)quest.Owner.MapSlotDefinition.Id).GetComponent<Button>().onClick.Invoke();
                menu.Start.Run(0.5f);
                var details = menu.Foreground<QuestDetailsDialog>();
                details.GetComponentsInChildren<QuestHeroCellRenderer>().Single().GetComponent<Button>().onClick.Invoke();
                Tap(details, "Start");
                menu.Start.Run(1f);
                Assert.Equal(MapReward.ERewardStates.Running, quest.GetState());
                Assert.Same(quest, menu.Profile.GetRunningQuest(menu.Profile.ActiveCharacter));

                // the speed-up is paid with gems; the rewards dialog shows the quest's reward
                Tap(details, "SpeedUp");
                menu.Start.Run(1f);
                Assert.Equal(45, (int)menu.Profile.HardCurrency);
                Assert.Equal(520, (int)menu.Profile.SoftCurrency);
                // the server fills the slot again with a quest not started yet
                Assert.Equal(MapReward.ERewardStates.NotStarted, menu.Profile.MapSlots[0].ActiveMapReward.GetState());
                // the rewards dialog's intro hides; the player taps to see every reward at once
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
