using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    /// <summary>
    /// The stage point step of the match reward replay: scrolls to the stage and fills its bar
    /// from the points it had before the match to the points it has now.
    /// </summary>
    public class StagePointRewardAnimation : MonoBehaviour
    {
        [SerializeField] private MapTabPanel mapTabPanel;

        public IEnumerator Play(int stageId, int previousPoints, int newPoints)
        {
            mapTabPanel.AreaMapWidget.ScrollToStage(stageId, 0f);
            var stageWidget = mapTabPanel.AreaMapWidget.GetStageWidget(stageId);
            yield return stageWidget.AnimateStagePoints(previousPoints, newPoints);
        }
    }
}
