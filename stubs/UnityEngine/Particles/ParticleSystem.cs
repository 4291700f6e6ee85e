// Stand-in for the Unity engine's ParticleSystem: nothing is drawn or simulated. It keeps its main settings, isPlaying holds from Play until Stop, Emit adds particles at the system's position, and particles written back with no lifetime left are removed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// One particle: where it is and how long it has left to live.
        /// </summary>
        public struct Particle
        {
            public Vector3 position { get; set; }

            public float remainingLifetime { get; set; }
        }

        /// <summary>
        /// The system's main settings.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get { return system.m_Duration; }
            }

            public int maxParticles
            {
                get { return system.m_MaxParticles; }
                set { system.m_MaxParticles = Math.Max(0, value); }
            }
        }

        [SerializeField]
        private float m_Duration = 5f;

        [SerializeField]
        private int m_MaxParticles = 1000;

        [SerializeField]
        private float m_StartLifetime = 5f;

        private readonly List<Particle> particles = new List<Particle>();

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    child.isPlaying = false;
                }
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            particles.Clear();
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    child.particles.Clear();
                }
            }
        }

        /// <summary>
        /// Adds up to count particles at the system's position, as many as maxParticles allows.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < m_MaxParticles; i++)
            {
                particles.Add(new Particle { position = transform.position, remainingLifetime = m_StartLifetime });
            }
        }

        /// <summary>
        /// Copies the live particles into the array and returns how many were copied.
        /// </summary>
        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, this.particles.Count);
            this.particles.CopyTo(0, particles, 0, count);
            return count;
        }

        /// <summary>
        /// Replaces the live particles with the first size entries of the array; those with no
        /// lifetime left are removed.
        /// </summary>
        public void SetParticles(Particle[] particles, int size)
        {
            this.particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++)
            {
                if (particles[i].remainingLifetime > 0f)
                {
                    this.particles.Add(particles[i]);
                }
            }
        }
    }
}
