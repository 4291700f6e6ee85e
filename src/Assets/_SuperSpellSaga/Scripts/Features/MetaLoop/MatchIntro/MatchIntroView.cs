/*
 * Base intro/outro view for the match loading screen, driven by the animator bool IsVisible:
 * PlayIntro sets it true and PlayOutro sets it false, each after calling an overridable start
 * hook. When the animator leaves the Intro or Outro state, the matching callback given to
 * SetCallbacks runs.
 */
using System;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro
{
	public class MatchIntroView : MonoBehaviour
	{
		/// <summary>
		/// Hashed once so SetBool does not convert the parameter name on every call.
		/// </summary>
		private static readonly int IsVisible = Animator.StringToHash("IsVisible");

		#region Fields

		private Action introFinishedCallback;
		private Action outroFinishedCallback;

		#endregion

		#region Editor Parameters

		[SerializeField]
		private Animator animator;

		#endregion

		#region Unity Callbacks

		private void Awake()
		{
			// These are registered in Awake, which runs during Instantiate, so the listeners exist
			// before the controller calls PlayIntro.
			this.animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, "Outro", OnOutroFinished);
			this.animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, "Intro", OnIntroFinished);
		}

		private void Start()
		{
			// Start runs after the instantiating code has already called PlayIntro, so subclass
			// Setup runs once the intro has been started.
			Setup();
		}

		#endregion

		public void SetCallbacks(Action introFinishedCallback, Action outroFinishedCallback)
		{
			this.introFinishedCallback = introFinishedCallback;
			this.outroFinishedCallback = outroFinishedCallback;
		}

		public void PlayIntro()
		{
			this.OnIntroStart();
			this.animator.SetBool(IsVisible, true);
		}

		public void PlayOutro()
		{
			this.OnOutroStart();
			this.animator.SetBool(IsVisible, false);
		}

		protected virtual void Setup()
		{
		}

		protected virtual void OnIntroFinished()
		{
			this.introFinishedCallback.TryInvoke();
		}

		protected virtual void OnOutroFinished()
		{
			this.outroFinishedCallback.TryInvoke();
		}

		protected virtual void OnOutroStart()
		{
		}

		protected virtual void OnIntroStart()
		{
		}
	}
}
