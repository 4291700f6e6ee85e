/*
 * Repeatedly retypes a TextMeshPro label as ". . ." with a DOTween text tween, driven by a
 * TimerService timer. The timer is added while the component is enabled and removed when it is
 * disabled.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;

using DG.Tweening;

using GameUtilities.Communication.Registries.impl;

using TMPro;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.WidgetControllers
{
	public class DoTweenTextController : MonoBehaviour
	{
		[SerializeField]
		private string            targetText = ". . .";
		[SerializeField]
		private TextMeshProUGUI   textToUpdate;
		[SerializeField]
		private float             duration  = 2f;
		[SerializeField]
		private float             delay     = 1f;
		private TimerHandle       timer;

		private void OnEnable()
		{
			// The timer period is duration + delay, so with the defaults (2 + 1 = 3 seconds) the
			// typing finishes one second before the next firing. Each firing clears the text
			// first, so the tween types in from empty.
			this.timer = GlobalContext.GetService<TimerService>().AddTimer(
				() =>
				{
					textToUpdate.text = string.Empty;
					textToUpdate.DOText(". . .", duration);
				},
				duration + delay,
				true);
		}

		private void OnDisable()
		{
			// Removing the handle stops callbacks while disabled; OnEnable adds a new timer on the
			// next enable.
			GlobalContext.GetService<TimerService>().RemoveTimer(this.timer);
		}
	}
}
