/*
 * Plays the configured audio once from Awake, so it starts when the object is first activated, and
 * the base class's delay and stop rules still apply.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class AudioControllerComponent_OnAwake : AudioControllerComponent
	{
		#region Serialized Properties

		[SerializeField]
		private AAudioProvider onAwakeAudio;

		#endregion


		#region Inherited methods

		public override AAudioProvider AudioProvider
		{
			get { return onAwakeAudio; }
		}

		#endregion


		#region Lifecycle methods

		private void Awake()
		{
			Play();
		}

		#endregion
	}
}
