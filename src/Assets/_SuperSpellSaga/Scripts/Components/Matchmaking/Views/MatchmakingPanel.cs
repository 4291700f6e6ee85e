using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Views
{
	/// <summary>
	/// Drives the matchmaking screen. It fills the local player's panel from the game state and
	/// plays the overlay animation when matchmaking reports that the match has started.
	/// </summary>
	public class MatchmakingPanel : MonoBehaviour
	{
		private const string OverlayTrigger = "ShowOverlay";
		
		[SerializeField]
		private Animator animator;
		
		[SerializeField]
		private MatchmakingClientPanel localPlayerPanel;

		[SerializeField]
		private MatchmakingClientPanel opponentPlayerPanel;
		
		/// <summary>
		/// The listener added here must be removed in OnDestroy. If it is not, the signal keeps
		/// calling into a destroyed panel.
		/// </summary>
		private void Start() {
			GlobalContext.GetSignal<MatchmakingStateUpdatedSignal>().AddListener(OnMatchStateUpdated);
			
			this.localPlayerPanel.SetPlayer(GlobalContext.GetModel<IGameState>().Profile);
		}

		private void OnDestroy() {
			GlobalContext.GetSignal<MatchmakingStateUpdatedSignal>().RemoveListener(OnMatchStateUpdated);
		}

		/// <summary>
		/// Every state except MatchStarted is ignored, so the overlay trigger fires only on that
		/// state.
		/// </summary>
		private void OnMatchStateUpdated(EMatchmakingStates state) {
			if (state != EMatchmakingStates.MatchStarted)
				return;
			
			this.animator.SetTrigger(OverlayTrigger);
		}
	}
}
