/*
 * Plays a projectile's sound while it flies. On Awake it subscribes to the started and arrived
 * events of the ProjectileVisualEffect on the same object. The sound starts when the flight starts
 * and stops on arrival or when the object is destroyed.
 */
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals
{
    public class ProjectileAudioComponent : Photon.MonoBehaviour
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ProjectileAudioComponent));

        /// <summary>
        /// Holds the handle of the sound from the latest start; every stop goes through it.
        /// </summary>
        private AudioPlayerHandle projectileAudioHandle;

        [SerializeField]
        private SpellAudioDefinition projectileSound;

        private void Awake()
        {
            // Without an audio provider no listeners are added, so the component stays silent.
            if (projectileSound.AudioProvider == null) return;
            var component = gameObject.GetComponent<ProjectileVisualEffect>();
            if (component == null)
            {
                // Only a warning is logged, and no listeners are added.
                LOGGER.LogWarning("ProjectileComponent is null for gameObject: {0}", gameObject.name);
                return;
            }
            // The sound is stopped on arrival, so a pooled projectile does not keep it playing, and
            // in OnDestroy.
            component.OnProjectileStarted.AddListener(OnProjectileStarted);
            component.OnProjectileArrived.AddListener(OnProjectileArrived);
        }

        private void OnDestroy()
        {
            // Reuses the arrival handler so that a projectile destroyed in mid-flight does not
            // leave its sound playing.
            OnProjectileArrived();
        }

        private void OnProjectileStarted()
        {
            // The handle is overwritten on every start; the earlier sound was stopped on arrival.
            projectileAudioHandle = GlobalContext.GetService<AudioPlayerService>()
                .PlaySound(projectileSound.AudioProvider.GetAudioClip(), projectileSound.Repeat);
        }

        private void OnProjectileArrived()
        {
            GlobalContext.GetService<AudioPlayerService>().StopSound(projectileAudioHandle);
        }
    }
}
