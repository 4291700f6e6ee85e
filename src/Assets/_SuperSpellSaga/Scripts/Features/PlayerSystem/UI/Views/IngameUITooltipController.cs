/*
 * Shows the child tooltips while the user keeps touching the screen and pauses the match for that
 * time. A press must still be held after a short delay to count, and releasing every touch hides
 * the tooltips and lifts the pause.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Registries = GameUtilities.Communication.Registries;
using HedgehogTeam.EasyTouch;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class IngameUITooltipController : MonoBehaviour {
        [SerializeField] private GameObject tooltipClosePanel;
        private TooltipComponent[] tooltips;

        private void Awake() {
            // Tooltips are collected before they are hidden, because GetComponentsInChildren
            // without includeInactive would not find them once they are deactivated.
            CollectTooltips();
            SetVisibility(false);
        }

        private void CollectTooltips() {
            tooltips = GetComponentsInChildren<TooltipComponent>();
        }

        public void SetVisibility(bool isVisible) {
            foreach (var tooltip in tooltips) {
                tooltip.gameObject.SetActive(isVisible);
            }

            tooltipClosePanel.SetActive(isVisible);
        }

        public void UserActionTooltip() {
            StartCoroutine(RunTooltip());
        }

        /// <summary>
        /// Slightly delayed method for tooltip projection based on the user input
        /// </summary>
        private IEnumerator RunTooltip(float delay = 0.125f) {
            if (delay > 0) {
                yield return new WaitForSeconds(delay);

                // A tap released within the delay cancels the run, so only a held touch opens the
                // tooltips.
                if (EasyTouch.GetTouchCount() == 0) {
                    yield break;
                }
            }

            SetVisibility(true);
            // A new object is made on each run and passed to both the pause dispatch and the
            // release dispatch, so the two calls carry the same reference.
            var pauseAnchor = new object();

            Registries.impl.GlobalContext.GetSignal<RequestMatchPauseSignal>().Dispatch(true, pauseAnchor);

            // The coroutine checks once per frame and continues only when no touches are left.
            while (EasyTouch.GetTouchCount() > 0) {
                yield return null;
            }

            SetVisibility(false);

            Registries.impl.GlobalContext.GetSignal<RequestMatchPauseSignal>().Dispatch(false, pauseAnchor);
        }
    }
}
