/*
 * Plays the configured audio when the animator enters one named state, and stops it when the
 * animator enters any state in a list of stop states, using the base class's Play and Stop. A flag
 * can block later plays once a match finishes.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class ACC_AnimationStateListener : AudioControllerComponent
	{
		#region Serialized Properties

		[SerializeField]
		private AAudioProvider audioProvider;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private string animationStateName = string.Empty;

		[SerializeField]
		private List<string> stopAnimationStates;

		[SerializeField]
		private bool deactivateonMatchFinish;

		#endregion


		#region Private Fields

		private bool shouldPlay = true;

		#endregion


		#region Inherited methods

		public override AAudioProvider AudioProvider
		{
			get { return audioProvider; }
		}

		#endregion


		#region Lifecycle methods

		private void Awake()
		{
			// Without an animator no listener is added, so animation states never trigger Play or
			// Stop here.
			if (animator == null)
			{
				return;
			}

			animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, animationStateName, OnTrainStarted);

			foreach (string stopAnimationState in stopAnimationStates)
			{
				animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, stopAnimationState, Stop);
			}

			if (deactivateonMatchFinish)
			{
				// This only blocks later plays. shouldPlay is never set back to true here, and a
				// sound that is already playing keeps going unless another stop rule applies.
				GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(result => { shouldPlay = false; });
			}
		}

		#endregion


		#region Private methods

		private void OnTrainStarted()
		{
			if (!shouldPlay)
			{
				return;
			}

			Play();

		}

		#endregion
	}
}
