/*
 * Coroutine that reveals the map's boss stage. If a boss widget exists, it scrolls to it and waits
 * for the scroll. It then snaps the boss to Locked, switches it to Active one frame later and
 * waits out the animation. Without a boss it ends at once.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
	public class BossFightUnlockAnimation : MonoBehaviour
	{
		[SerializeField]
		private MapTabPanel mapPanel;

		[SerializeField]
		private float animationDuration = 1f;

		[SerializeField]
		private float scrollDuration = 0.2f;

		public IEnumerator Play()
		{
			Tabs.Widgets.MapBossWidget bossWidget = mapPanel.AreaMapWidget.GetBossWidget();
			if (bossWidget != null)
			{
				mapPanel.AreaMapWidget.ScrollToBossStage(scrollDuration);
				yield return new WaitForSeconds(scrollDuration);
				bossWidget.SetState(EMapBossStates.Locked, instant: true);
				yield return null;
				bossWidget.SetState(EMapBossStates.Active);
				yield return new WaitForSeconds(animationDuration);
			}
		}
	}
}
