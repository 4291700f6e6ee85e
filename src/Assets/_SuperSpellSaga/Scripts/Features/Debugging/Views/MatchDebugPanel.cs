/*
 * Shows the current match tick and turn as text. Whenever MatchTickSignal or TurnUpdatedSignal
 * fires, the matching label is updated from IMatchStateModel. Listeners are added in Start and
 * removed in OnDestroy, so signals reach the panel only after Start has run. Both labels read "0"
 * until the first signal arrives.
 */
using UnityEngine;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using TMPro;

namespace Assets._SuperSpellSaga.Scripts.Features.Debugging.Views {
	public class MatchDebugPanel : MonoBehaviour {

		[SerializeField]
		private TextMeshProUGUI tickCountTxt;

        [SerializeField]
        private TextMeshProUGUI turnCountTxt;

		private void Start() {
			GlobalContext.GetSignal<TurnUpdatedSignal>().AddListener(OnTurnUpdated);
			GlobalContext.GetSignal<MatchTickSignal>().AddListener(OnMatchTick);

			tickCountTxt.text = "0";
            turnCountTxt.text = "0";
		}

		private void OnDestroy() {
			GlobalContext.GetSignal<TurnUpdatedSignal>().RemoveListener(OnTurnUpdated);
			GlobalContext.GetSignal<MatchTickSignal>().RemoveListener(OnMatchTick);
		}

		private void OnMatchTick() {
			tickCountTxt.text = GlobalContext.GetModel<IMatchStateModel>().CurrentTick.ToString();
		}

        private void OnTurnUpdated() {
            turnCountTxt.text = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn.ToString();
        }
    }
}
