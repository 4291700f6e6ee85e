/*
 * Plays the configured audio every time this component becomes enabled and logs each enable and
 * disable at debug level; disabling does not stop the sound.
 */
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class ACC_OnEnable : AudioControllerComponent
	{
		#region Log

		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (ACC_OnEnable));

		#endregion


		#region Serialized Properties

		[SerializeField]
		private AAudioProvider onEnableAudio;

		#endregion

		#region Inherited methods

		public override AAudioProvider AudioProvider
		{
			get { return onEnableAudio; }
		}

		#endregion


		#region Lifecycle methods

		private void OnEnable()
		{
			LOGGER.LogDebug("Enabling Object {0}!", name);

			// OnEnable runs on every re-enable, so toggling the object starts a new play each
			// time, and the base class keeps only the latest handle.
			Play();
		}

		private void OnDisable()
		{
			LOGGER.LogDebug("Disabling Object {0}!", name);
		}

		#endregion
	}
}
