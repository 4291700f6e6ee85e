using System.Collections;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Views
{
	/// <summary>
	/// Shows the seconds spent waiting, counting up from zero while the object exists.
	/// </summary>
	public class MatchmakingTimerPanel : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI timerTxt;

		private void Start() {
			StartCoroutine(Timer());
		}

		private void OnDestroy() {
			StopAllCoroutines();	
		}

		/// <summary>
		/// The loop shows 0, waits one second and then shows 1, and so on. One WaitForSeconds
		/// instance is reused each tick.
		/// </summary>
		private IEnumerator Timer() {
			var currentSeconds = 0;
			var wait = new WaitForSeconds(1);
			while (true) {
				this.timerTxt.text = currentSeconds.ToString();
				yield return wait;
				currentSeconds++;
			}
		}
	}
}
