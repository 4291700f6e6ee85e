/*
 * Base for components that play one AAudioProvider clip through the global AudioPlayerService.
 * Subclasses supply the provider and decide when to call Play and Stop. Play either starts the
 * clip at once or, when delay is above 0.01, schedules it on the TimerService and keeps the
 * pending timer so Stop can cancel it. The handle field holds the most recently started sound,
 * which Stop, a scene change, match end or destruction can end, depending on the serialized flags.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public abstract class AudioControllerComponent : MonoBehaviour
	{
		#region Serialized Properties

		[SerializeField]
		private bool loop;

		[SerializeField]
		private bool stopOnDestroy = true;

		[SerializeField]
		private bool stopOnSceneChanged;

		[SerializeField]
		private bool stopOnFinishMatch;

		[SerializeField]
		private float delay;

		#endregion


		#region Properties

		public abstract AAudioProvider AudioProvider { get; }

		#endregion


		#region Private fields

		/// <summary>
		/// Handle of the latest started sound. Each DelayedPlay overwrites it, so an earlier sound
		/// that is still playing can no longer be stopped through this field.
		/// </summary>
		private AudioPlayerHandle handle;

		/// <summary>
		/// The timers of the delayed plays that have not started yet; Stop removes them.
		/// </summary>
		private readonly List<TimerHandle> delayedPlays = new List<TimerHandle>();

		#endregion


		#region Lifecycle methods

		private void Start()
		{
			if (stopOnSceneChanged)
			{
				// These listeners are removed in OnDestroy, and they stop whichever handle is current
				// when the signal fires.
				GlobalContext.GetSignal<BeforeChangingSceneSignal>().AddListener(OnBeforeChangingScene);
			}

			if (stopOnFinishMatch)
			{
				GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnMatchFinished);
			}
		}

		private void OnBeforeChangingScene()
		{
			// Unlike Stop, this neither cancels pending delayed plays nor clears handle, so a
			// timer that is still waiting can start a sound after the scene-change signal.
			GlobalContext.GetService<AudioPlayerService>().StopSound(handle);
		}

		private void OnMatchFinished(MatchResultVO result)
		{
			GlobalContext.GetService<AudioPlayerService>().StopSound(handle);
		}

		private void OnDestroy()
		{
			GlobalContext.GetSignal<BeforeChangingSceneSignal>().RemoveListener(OnBeforeChangingScene);
			GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
			// Stop also cancels any delayed plays that are still waiting, so no sound starts for
			// this component after it is destroyed.
			if (stopOnDestroy)
			{
				Stop();
			}
		}

		#endregion


		#region Protected methods

		protected virtual void Stop()
		{
			foreach (TimerHandle delayedPlay in delayedPlays)
			{
				GlobalContext.GetService<TimerService>().RemoveTimer(delayedPlay);
			}
			delayedPlays.Clear();
			if (handle != null)
			{
				GlobalContext.GetService<AudioPlayerService>().StopSound(handle);
				handle = null;
			}
		}

		protected virtual void Play()
		{
			if (AudioProvider == null)
			{
				Debug.LogError("Missing audio file in: " + gameObject.name);
				return;
			}

			// Delays of 0.01 or less play at once. For example, delay 0.5 registers a timer and
			// adds it to delayedPlays, and DelayedPlay runs when that timer fires.
			if (delay > 0.01f)
			{
				// A delayed play is skipped if Stop or OnDestroy happens before the timer fires.
				TimerHandle delayedPlay = null;
				// delayedPlay is declared first so the lambda can capture it and remove its own
				// entry when it fires. This keeps delayedPlays limited to the timers that are
				// still pending.
				delayedPlay = GlobalContext.GetService<TimerService>().AddTimer(() =>
				{
					delayedPlays.Remove(delayedPlay);
					DelayedPlay();
				}, delay);
				delayedPlays.Add(delayedPlay);
			}
			else
			{
				DelayedPlay();
			}
		}

		private void DelayedPlay()
		{
			handle = GlobalContext.GetService<AudioPlayerService>().PlaySound(AudioProvider.GetAudioClip(), loop);
		}

		#endregion
	}
}
