/*
 * Plays a SpellAudioDefinition's provider in a chosen audio category from Start, takes looping
 * from the definition's Repeat flag, and stops the sound on destroy. Play and Stop are public so
 * other components can drive the sound, and only the latest handle is kept.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class AudioControllerComponent_PlayOnStart : MonoBehaviour
	{
		#region Serialized Fields

		[SerializeField]
		private bool playOnStart = true;

		[SerializeField]
		private EAudioCategory category;

		[SerializeField]
		private SpellAudioDefinition audio;

		private AudioPlayerHandle audioHandle;
		#endregion

		#region Lifecycle methods

		private void Start()
		{
			if (playOnStart && audio.AudioProvider != null)
			{
				Play();
			}
		}

		private void OnDestroy()
		{
			Stop();
		}

		#endregion

		#region Public methods

		public void Play()
		{
			if (audio.AudioProvider != null)
			{
				// A second call overwrites audioHandle, so Stop then ends only the most recent
				// sound.
				audioHandle = GlobalContext.GetService<AudioPlayerService>().PlaySound(audio.AudioProvider.GetAudioClip(), category, audio.Repeat);
			}
		}

		public void Stop()
		{
			if (audioHandle != null)
			{
				GlobalContext.GetService<AudioPlayerService>().StopSound(audioHandle);
				audioHandle = null;
			}
		}

		#endregion
	}
}
