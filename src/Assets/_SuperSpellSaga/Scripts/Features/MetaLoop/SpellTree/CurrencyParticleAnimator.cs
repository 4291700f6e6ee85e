/*
 * Plays a currency pickup effect. It first emits a burst of particles at a position with
 * attraction turned off, and can play a spawn sound. Later it turns on an attractor that pulls the
 * particles toward a target transform. `PlayAnimation` runs these two steps as a coroutine with a
 * delay in between. `StopParticles` removes all live particles and turns attraction off.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets.GameToolBox.UnityUtilities.Particles.Modules;
using UnityEngine;
using GlobalContext = GameUtilities.Communication.Registries.impl.GlobalContext;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree
{
    public class CurrencyParticleAnimator : MonoBehaviour
    {
        [SerializeField] private ParticleSystem particleSystem;
        [SerializeField] private ParticleAttractorModule attractionModule;
        /// <summary>
        /// This is added to the measured distance, so particles that spread past the emitter point
        /// still fall inside the attraction range.
        /// </summary>
        [SerializeField] private float attractionDistanceThreshold = 10f;
        [SerializeField] private AAudioProvider spawnSound;

        [SerializeField] private int defaultParticleCount = 10;
        [SerializeField] private int minimalParticleCount = 1;
        [SerializeField] private int maximalParticleCount = 100;

        public void SpawnParticles(Vector3 spawnPosition)
        {
            SpawnParticles(defaultParticleCount, spawnPosition);
        }

        public void SpawnParticles(int currencyAmount, Vector3 spawnPosition)
        {
            particleSystem.transform.position = spawnPosition;
            // Attraction is turned off before emitting, so new particles first spread freely
            // instead of flying at once toward an earlier target.
            attractionModule.enabled = false;
            // The burst size follows the amount within set bounds. With the defaults, 250 gives
            // 100 particles, and 0 or a negative amount gives 1.
            particleSystem.Emit(Mathf.Clamp(currencyAmount, minimalParticleCount, maximalParticleCount));

            // The sound is optional. When no provider is assigned, the effect plays silently.
            if(spawnSound != null)
            {
                GlobalContext.GetService<AudioPlayerService>().PlaySound(spawnSound.GetAudioClip(), false);
            }
        }

        public void AttractParticles(Transform target)
        {
            var distance = GetAttractionDistance(target);
            attractionModule.AttractorTransform = target;
            // For example, a target 4 units away with the default threshold of 10 gives an
            // attraction distance of 14.
            attractionModule.AttractionDistance = distance + attractionDistanceThreshold;
            attractionModule.enabled = true;
        }

        public float GetAttractionDistance(Transform target)
        {
            return Vector3.Distance(target.position, particleSystem.transform.position);
        }

        public float GetAttractionDistance2D(Transform target)
        {
            // Casting to `Vector2` drops z, so only the on-screen distance is measured.
            // `AttractParticles` itself uses the full 3D distance.
            var particlePosition = (Vector2)particleSystem.transform.position;
            var targetPosition = (Vector2)target.position;
            return Vector2.Distance(particlePosition, targetPosition);
        }

        public void SetParticleMaterial(Material material)
        {
            // The renderer is looked up on the attraction module's GameObject, not on the particle
            // system field.
            attractionModule.GetComponent<ParticleSystemRenderer>().sharedMaterial = material;
        }

        public IEnumerator PlayAnimation(Vector3 spawnPosition, Transform target, float attractionDelay)
        {
            SpawnParticles(spawnPosition);
            // The coroutine must be started by a `MonoBehaviour` for this wait to happen. Calling
            // the method without starting it runs nothing.
            yield return new WaitForSeconds(attractionDelay);
            AttractParticles(target);
        }

        public void StopParticles()
        {
            attractionModule.enabled = false;
            particleSystem.Stop();
            // `Clear` removes particles that are already alive, after `Stop` has halted emission.
            particleSystem.Clear();
        }

        public interface IParticleAttractionTarget
        {
            /// <summary>
            /// The member matches the `transform` property that every Unity `Component` already
            /// has, so components can implement this interface without extra code.
            /// </summary>
            Transform transform { get; }
        }
    }
}
