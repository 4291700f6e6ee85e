/*
 * Plays the currency pickup for a quest reward. It finds the map slot attached to the reward and
 * spawns the icons at that slot's widget. After attractDelay they fly into the currency bar.
 * Nothing plays if the slot has no widget on the current area map or both amounts are zero.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class QuestMapRewardAnimator : MapRewardAnimator
    {
        [SerializeField] private CurrencyRewardCollectAnimator currencyAnimator;
        [SerializeField] private MapTabPanel mapPanel;
        /// <summary>
        /// Shorter than the match animation's default of 1 s, so quest pickups fly off almost
        /// immediately.
        /// </summary>
        [SerializeField] private float attractDelay = 0.1f;
        
        public override EConditionType ConditionType
        {
            get { return EConditionType.QUEST; }
        }

        public override IEnumerator Play()
        {
            var slot = RewardDetails.MapSlot.Get(reward);
            // Slot widgets are looked up by the definition id cast to int, the same key
            // MapSlotUnlockAnimation uses.
            var slotWidget = mapPanel.AreaMapWidget.GetSlotWidget((int) slot.MapSlotDefinition.Id);
            if (slotWidget != null)
            {
                var softCurrency = reward.GetRewardAmount(ERewardType.SOFT_CURRENCY);
                var hardCurrency = reward.GetRewardAmount(ERewardType.HARD_CURRENCY);
                if (softCurrency + hardCurrency > 0)
                {
                    yield return StartCoroutine(
                        currencyAnimator.SpawnCurrencies(
                            slotWidget.transform.position,
                            softCurrency > 0,
                            hardCurrency > 0));

                    yield return new WaitForSeconds(attractDelay);

                    yield return StartCoroutine(currencyAnimator.ConsumeCurrencies(
                        mapPanel.CurrencyBarController.Widget,
                        softCurrency,
                        hardCurrency));
                }
            }
        }
    }
}
