/*
 * Asset types that describe one clip with its volume and pitch. The base type returns no clip and
 * 1 for both volume and pitch. The subclass, which can be created from the asset menu, returns its
 * serialized values, and its setters can change them at runtime.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class AAudioDefinition : ScriptableObject
	{
		#region Inherited Methods
		public virtual AudioClip AudioClip
		{
			get { return null; }
		}

		public virtual float Volume
		{
			get { return 1; }
		}

		public virtual float Pitch
		{
			get { return 1; }
		}
		#endregion
	}

	[CreateAssetMenu(fileName = "AudioDefinition", menuName = "SuperSpellSaga/Audio/Audio Definition", order = 1)]
	public class AudioDefinition : AAudioDefinition
	{
		#region Serialized Fields
		[SerializeField]
		private AudioClip audioClip;

		[SerializeField]
		private float pitch = 1f;

		[SerializeField]
		private float volume = 1f;
		#endregion

		#region Inherited Methods

		public override AudioClip AudioClip
		{
			get { return audioClip; }
		}

		public override float Volume
		{
			get { return volume; }
		}

		public override float Pitch
		{
			get { return pitch; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The setters change the asset instance itself, so every component that references this
		/// same asset sees the new value.
		/// </summary>
		public void SetPitch(float pitch)
		{
			this.pitch = pitch;
		}

		public void SetVolume(float volume)
		{
			this.volume = volume;
		}

		public void SetAudioClip(AudioClip audioClip)
		{
			this.audioClip = audioClip;
		}
		#endregion
	}
}
