/*
 * Turns clicks on the Button on the same GameObject into ActionEvent dispatches of type
 * ButtonClicked, so listeners depend on IActionTrigger rather than on the Button. The listener is
 * attached in Start, so a Button must be present by then.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Executable;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.View
{
    public class SuperSpellButton : MonoBehaviour, IActionTrigger
    {
		private readonly Signal<ActionEvent> onActionTriggerEvent = new Signal<ActionEvent>();

		public ISignal<ActionEvent> OnActionEvent { get { return onActionTriggerEvent; } }

		private void Start()
		{
			Button button = gameObject.GetComponent<Button>();

			button.onClick.AddListener(() =>
			{
				onActionTriggerEvent.Dispatch(new ActionEvent(){ ActionType = EActionEvent.ButtonClicked });
			});
		}
	}
}
