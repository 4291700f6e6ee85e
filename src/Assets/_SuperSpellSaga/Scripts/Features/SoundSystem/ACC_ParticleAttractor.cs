/*
 * Plays the configured audio when a particle from the ParticleAttractorModule on the same
 * GameObject reaches its target, at most once every 15 seconds of game time.
 */
using Assets.GameToolBox.UnityUtilities.Particles.Modules;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
	public class ACC_ParticleAttractor : AudioControllerComponent
	{
		#region Log

		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (ACC_OnDialogOpen));

		#endregion


		#region Serialized Properties

		[SerializeField]
		private AAudioProvider reachedPositionAudio;

		#endregion


		#region Private Fields

		/// <summary>
		/// Time.time before which reach events are ignored. It starts at 0, so the first event
		/// always plays.
		/// </summary>
		float nextPlayTime;

		#endregion


		#region Inherited methods

		public override AAudioProvider AudioProvider
		{
			get { return reachedPositionAudio; }
		}

		#endregion


		#region Lifecycle methods

		private void Awake()
		{
			// Add reached target action if ParticleAttractorModule component exists
			ParticleAttractorModule particleAttractorModule = gameObject.GetComponent<ParticleAttractorModule>();

			if (particleAttractorModule != null)
			{
				particleAttractorModule.OnParticleReachedTarget += OnReachedPosition;
			}
		}

		#endregion

		#region Callbacks

		private void OnReachedPosition()
		{
			// Example: a play at Time.time 3 sets nextPlayTime to 18. A reach event at 10 is
			// skipped, because 18 > 10, and one at 18 plays, because 18 > 18 is false.
			if (nextPlayTime > Time.time)
			{
				return;
			}

			Play();

			nextPlayTime = Time.time + 15f;
		}

		#endregion
	}
}
