/*
 * Editor test harness that replays the slot reward collect animation with a simulated server
 * delay. Choosing "Debug it" from the component's context menu spawns currencies at a slot's
 * position. It then waits until a delayed coroutine sets a shared flag, and plays the consume
 * animation into the scene's currency bar with random amounts.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets.GameToolBox.UnityUtilities.Coroutines.CustomYields;
using GameUtilities.Common.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class InstantRewardDebugger : MonoBehaviour
    {
        [SerializeField]
        private CurrencyRewardCollectAnimator animator;

        [SerializeField]
        private Meta.Definitions.RewardDefinition reward;

        [SerializeField]
        private Meta.Definitions.MapSlotDefinition slotDefinition;

        [SerializeField]
        private AreaMapWidget widget;
        
        [SerializeField]
        private bool hasSC = true;

        [SerializeField]
        private bool hasHC = true;
        
        [SerializeField]
        private float serverDelay = 1;
        
        [ContextMenu("Debug it")]
        public void DebugIt()
        {
            // Stopping first makes repeated clicks restart the sequence instead of running copies
            // side by side.
            StopAllCoroutines();
            StartCoroutine(DoIt());
        }

        public IEnumerator DoIt()
        {
            //simulate server response
            var boolReference = new StructReference<bool>(false);
            var waitForBool = new WaitForBool(boolReference, true);

            var currencyBar = FindObjectOfType<CurrencyBarWidget>();
            
            //collect currencies animation
            yield return StartCoroutine(animator.SpawnCurrencies(widget.GetSlotPosition(slotDefinition.Id), hasSC, hasHC));
            // The delay starts only after spawning finishes, so the pause before consuming is the
            // spawn time plus serverDelay.
            StartCoroutine(DelayServerResponse(boolReference));
            
            yield return waitForBool;

            // UnityEngine.Random.Range with int arguments excludes the maximum, so the amounts
            // range from 0 to 99999 and from 0 to 9999.
            yield return StartCoroutine(animator.ConsumeCurrencies(currencyBar, Random.Range(0, 100000), Random.Range(0, 10000)));

            Debug.Log("Done");
        }

        private IEnumerator DelayServerResponse(StructReference<bool> boolReference)
        {
            yield return new WaitForSeconds(serverDelay);
            
            Debug.Log("Server responded");
            boolReference.SetValue(true);
        }
    }
}
