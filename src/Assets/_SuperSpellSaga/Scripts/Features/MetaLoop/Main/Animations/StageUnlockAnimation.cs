/*
 * Moves the map from a finished stage to the next one. It snaps to the previous stage and plays
 * its finish animation, then scrolls to the new stage. Once the scroll is done, it marks the new
 * stage active with zero points and plays its unlock animation.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    [System.Serializable]
    public class StageUnlockAnimation : MonoBehaviour
    {
        [SerializeField] private MapTabPanel mapTabPanel;
        [SerializeField] private float transitionDelay = 1f;
        [SerializeField] private float transitionDuration = 1;
        [SerializeField] private float unlockDuration = 1;

        /// <summary>
        /// The whole sequence takes transitionDelay, then transitionDuration, then unlockDuration:
        /// 3 s with the default values.
        /// </summary>
        public IEnumerator Play(int previousStageId, int newStageId)
        {
            mapTabPanel.AreaMapWidget.ScrollToStage(previousStageId, 0f);
            var prevStageWidget = mapTabPanel.AreaMapWidget.GetStageWidget(previousStageId);
            prevStageWidget.PlayFinishAnimation();

            yield return new WaitForSeconds(transitionDelay);

            mapTabPanel.AreaMapWidget.ScrollToStage(newStageId, transitionDuration);

            // Waits exactly as long as the scroll, so the new stage is on screen before it
            // changes.
            yield return new WaitForSeconds(transitionDuration);

            var newStageWidget = mapTabPanel.AreaMapWidget.GetStageWidget(newStageId);
            newStageWidget.SetState(EMapStageStates.Active);
            // A newly unlocked stage starts empty, whatever points the widget held before.
            newStageWidget.SetCurrentStagePoints(0);
            newStageWidget.PlayUnlockAnimation();

            yield return new WaitForSeconds(unlockDuration);
        }
    }
}
