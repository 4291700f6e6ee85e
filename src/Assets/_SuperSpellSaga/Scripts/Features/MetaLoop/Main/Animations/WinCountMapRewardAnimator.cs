/*
 * Plays the currency pickup for a win-count reward. Icons spawn at the win-count widget's
 * attraction anchor, wait attractDelay, then fly into the currency bar. Unlike the quest animator,
 * there is no early exit when both amounts are zero; spawning then just gets two false flags.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class WinCountMapRewardAnimator : MapRewardAnimator
    {
        [SerializeField] private CurrencyRewardCollectAnimator currencyAnimator;
        [SerializeField] private MapTabPanel mapPanel;
        [SerializeField] private float attractDelay = 0.1f;

        public override EConditionType ConditionType
        {
            get { return EConditionType.WIN_COUNT_REWARD; }
        }

        public override IEnumerator Play()
        {
            var softCurrency = reward.GetRewardAmount(ERewardType.SOFT_CURRENCY);
            var hardCurrency = reward.GetRewardAmount(ERewardType.HARD_CURRENCY);

            // Casting the anchor's world position to Vector2 drops its z component.
            var spawnPosition = (Vector2) mapPanel.WinCountWidget.AttractionAnchor.position;
            
            yield return
                StartCoroutine(currencyAnimator.SpawnCurrencies(
                    spawnPosition,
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
