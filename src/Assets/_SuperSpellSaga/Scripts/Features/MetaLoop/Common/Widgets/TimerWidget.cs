/*
 * Counts whole seconds upward in a coroutine and shows the count in a text field. UpdateUI is
 * virtual so subclasses can change the format.
 */
using System.Collections;

using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

using TMPro;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class TimerWidget : AWidget
	{
		public int CurrentDuration { get; private set; }
		public bool IsRunning { get; private set; }

		[SerializeField]
		protected TextMeshProUGUI timerTxt;


		private void OnDisable()
		{
			// Deactivating the object stops its coroutines, so the flag is cleared here to match.
			IsRunning = false;
		}


		public void StartTimer()
		{
			StopTimer();

			CurrentDuration = 0;
			IsRunning       = true;

			// The coroutine increments before its first wait, so the display moves from 0 to 1
			// within this same call.
			UpdateUI(CurrentDuration);

			StartCoroutine(PerformTimer());
		}


		public void StopTimer()
		{
			IsRunning = false;
			StopAllCoroutines();
		}


		protected virtual void UpdateUI(int currentDuration)
		{
			timerTxt.text = CurrentDuration.ToString();
		}


		private IEnumerator PerformTimer()
		{
			WaitForSeconds waitASecond = new WaitForSeconds(1);

			while (true)
			{
				CurrentDuration++;

				UpdateUI(CurrentDuration);

				yield return waitASecond;
			}
		}
	}
}
