using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.RewardWidgets;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests.Meta
{
    public class RewardsDialogTests
    {
        [Fact]
        public void RewardsDialogOpenedBeforeAPurchaseShowsTheCurrenciesReceived()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                // as the shop tab does: the dialog opens first, the rewards arrive with the answer
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>();
                menu.Start.Run(0.1f);
                var dialog = menu.Foreground<RewardsDialog>();
                GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(new Reward(EConditionType.SHOP, new List<IReward>
                {
                    new SimpleValueReward { RewardType = ERewardType.SOFT_CURRENCY, Value = 250 },
                    new SimpleValueReward { RewardType = ERewardType.HARD_CURRENCY, Value = 12 }
                }));
                // the intro hides and the first reward shows
                menu.Start.Run(1f);
                // the player taps to see every reward at once
                var widget = dialog.GetComponentInChildren<CurrenciesRewardWidget>();
                ((IPointerDownHandler)widget).OnPointerDown(new PointerEventData(EventSystem.current));

                var amounts = widget.GetComponentsInChildren<CurrencyRewardCell>()
                    .Select(cell => cell.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();
                Assert.Equal(new[] { "x250", "x12" }, amounts);
            }
        }
    }
}
