/*
 * Plays the currency pickup for a match reward. Icons spawn at the given position, wait
 * attractDelay, then fly into the map panel's currency bar.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class MatchCurrencyRewardAnimation : MonoBehaviour
    {
        [SerializeField] private CurrencyRewardCollectAnimator currencyAnimator;
        [SerializeField] private MapTabPanel mapPanel;
        [SerializeField] private float attractDelay = 1f;

        public IEnumerator Play(Vector2 spawnPosition, int softCurrency, int hardCurrency)
        {
            // Spawning only needs to know which currencies are present; the actual amounts are
            // passed only when the icons are consumed.
            yield return StartCoroutine(currencyAnimator.SpawnCurrencies(spawnPosition, softCurrency > 0, hardCurrency > 0));

            yield return new WaitForSeconds(attractDelay);
            
            yield return StartCoroutine(currencyAnimator.ConsumeCurrencies(
                mapPanel.CurrencyBarController.Widget,
                softCurrency,
                hardCurrency));
        }
    }
}
