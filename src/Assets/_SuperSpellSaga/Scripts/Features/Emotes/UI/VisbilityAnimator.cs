/*
 * Tracks whether a UI element is shown and sets an Animator bool so its show and hide transitions
 * play, with immediate variants that jump straight to named states.
 */
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.UI {
	public class VisbilityAnimator : MonoBehaviour {
		public bool IsVisible { get; private set; }

		[SerializeField] bool immediatelyVisible;
		[SerializeField] Animator animator;
		[SerializeField] AnimatorEventDispatcher eventDispatcher;

		private static class AnimatorStates {
			public static readonly int Visible = Animator.StringToHash ("Visible");
			public static readonly int Hidden = Animator.StringToHash ("Hidden");
		}

		void Awake() {
			// Applies the serialized starting state once, before any Show or Hide call.
			SetVisible (immediatelyVisible);
		}

		public void Show() {
			if (!IsVisible) {
				SetVisible (true);
			}
		}

		public void Hide() {
			if (IsVisible) {
				SetVisible (false);
			}
		}

		public void ShowImmediately() {
			// Plays the state by hash directly; IsVisible and the animator bool stay as they were.
			animator.Play(AnimatorStates.Visible);
		}

		public void HideImmediately() {
			animator.Play (AnimatorStates.Hidden);
		}

		void SetVisible(bool isVisible) {
			IsVisible = isVisible;
			animator.SetBool ("IsVisible", isVisible);
		}
	}
}
