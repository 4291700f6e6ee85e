/*
 * Coroutine sequence for moving the map tab from a finished area to a new one. It first moves the
 * boss marker, if any, to its finished state. It then overlays an unlock widget for the new area,
 * switches the map to that area behind the overlay and refreshes its slots. Next it locks every
 * stage and scrolls to the target stage. Finally it removes the overlay, then activates and
 * animates the target stage. Callers must run Play as a coroutine to get the waits.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
	public class AreaUnlockAnimation : MonoBehaviour
	{
		[SerializeField]
		private MapTabPanel mapPanel;

		[SerializeField]
		private AreaUnlockWidget unlockWidgetPrefab;

		[SerializeField]
		private float bossFinishDuration = 2f;

		[SerializeField]
		private float finishDelay = 2f;

		public IEnumerator Play(int previousArea, int newArea, int stageId, int stagePoints, global::System.Collections.Generic.List<MapSlot> mapSlots)
		{
			MapBossWidget bossWidget = mapPanel.AreaMapWidget.GetBossWidget();
			if (bossWidget != null)
			{
				// Sets Active instantly, then one frame later Finished without instant, so the
				// finish transition plays from the active look.
				bossWidget.SetState(EMapBossStates.Active, instant: true);
				yield return null;
				bossWidget.SetState(EMapBossStates.Finished);
				yield return new WaitForSeconds(bossFinishDuration);
			}
			AreaUnlockWidget unlockWidget = UnityEngine.Object.Instantiate(unlockWidgetPrefab, mapPanel.OverlayContainer, worldPositionStays: false);
			global::Assets._SuperSpellSaga.Scripts.Meta.Definitions.AreaDefinition area = GlobalContext.GetService<MapProgressService>().GetAreaDefinition(newArea);
			yield return StartCoroutine(unlockWidget.Show(area));
			mapPanel.SetArea(area, -1, stagePoints);
			MapSlotController controller = new MapSlotController(mapPanel.AreaMapWidget, GlobalContext.GetService<MapProgressService>());
			controller.UpdateSlots(area, mapSlots);
			// Every stage is locked first, so only the target stage is seen unlocking afterwards.
			foreach (MapStageWidget stageWidget in mapPanel.AreaMapWidget.GetStageWidgets())
			{
				stageWidget.SetState(EMapStageStates.Locked);
			}
			mapPanel.AreaMapWidget.ScrollToStage(stageId, 0f);
			// Waits one frame after the scroll before hiding the overlay.
			yield return null;
			yield return StartCoroutine(unlockWidget.Hide());
			// The overlay is destroyed only after its hide coroutine has finished.
			Object.Destroy(unlockWidget.gameObject);
			MapStageWidget newStageWidget = mapPanel.AreaMapWidget.GetStageWidget(stageId);
			newStageWidget.SetState(EMapStageStates.Active);
			newStageWidget.SetCurrentStagePoints(stagePoints);
			newStageWidget.PlayUnlockAnimation();
			yield return new WaitForSeconds(finishDelay);
		}
	}
}
