/*
 * Each LateUpdate copies the live particles out of the attached ParticleSystem, passes them to the
 * overridable UpdateParticles hook, and writes them back.
 */
using UnityEngine;

namespace Assets.GameToolBox.UnityUtilities.Particles.Modules
{
    [RequireComponent(typeof(ParticleSystem))]
    [ExecuteInEditMode]
    public class ParticleSystemModule : MonoBehaviour
    {
        public ParticleSystem ParticleSystem { get; private set; }

        private ParticleSystem.Particle[] particles;

        protected virtual void Awake()
        {
            ParticleSystem = GetComponent<ParticleSystem>();
            // Sized once from the max particle count, so GetParticles can fill this buffer every
            // frame without reallocating.
            particles = new ParticleSystem.Particle[ParticleSystem.main.maxParticles];
        }

        private void LateUpdate()
        {
            var particleCount = ParticleSystem.GetParticles(particles);
            UpdateParticles(particles, particleCount);
            ParticleSystem.SetParticles(particles, particleCount);
        }

        protected virtual void UpdateParticles(ParticleSystem.Particle[] particles, int particleCount) { }
    }
}
