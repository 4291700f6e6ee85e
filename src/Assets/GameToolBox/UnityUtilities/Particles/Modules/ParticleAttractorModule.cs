/*
 * Pulls live particles toward a target transform and removes those that get close enough. For each
 * particle within attractionDistance, UpdateParticles either moves it toward the target by a
 * curve-weighted step or, inside killDistance, zeroes its remaining lifetime and raises
 * OnParticleReachedTarget through TryInvoke. The particle buffer and count come from the base
 * module. Particles are structs, so each edited copy is written back into the array.
 */
using System;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets.GameToolBox.UnityUtilities.Particles.Modules
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleAttractorModule : ParticleSystemModule
    {
        public event Action OnParticleReachedTarget;
        
        [SerializeField] private Transform attractorTransform;
        [SerializeField] private float force;
        [SerializeField] private AnimationCurve attractionCurve;
        [SerializeField] private float attractionDistance = 10f;
        [SerializeField] private float killDistance = 0.1f;

        public Transform AttractorTransform
        {
            get { return attractorTransform; }
            set { attractorTransform = value; }
        }

        public float Force
        {
            get { return force; }
            set { force = value; }
        }
        
        public float AttractionDistance
        {
            get { return attractionDistance; }
            set { attractionDistance = value; }
        }
        
        public AnimationCurve AttractionCurve
        {
            get { return attractionCurve; }
            set { attractionCurve = value; }
        }
        
        public float KillDistance
        {
            get { return killDistance; }
            set { killDistance = value; }
        }

        protected override void UpdateParticles(ParticleSystem.Particle[] particles, int particleCount)
        {
            // With no attractor set, every particle is left untouched.
            if (attractorTransform == null)
            {
                return;
            }

            Vector3 targetPosition = attractorTransform.position;

            // Squared distances let the loop compare against sqrMagnitude without taking a square
            // root per particle.
            float attractionDistanceSqr = attractionDistance * attractionDistance;
            float killDistanceSqr = killDistance * killDistance;

            for (int i = 0; i < particleCount; i++)
            {
                ParticleSystem.Particle particle = particles[i];

                Vector3 diff = targetPosition - particle.position;
                float distanceSqr = diff.sqrMagnitude;

                if (distanceSqr > attractionDistanceSqr)
                {
                    continue;
                }

                // The range test runs first, so even when killDistance exceeds attractionDistance,
                // only particles within attractionDistance are killed.
                if (distanceSqr <= killDistanceSqr)
                {
                    particle.remainingLifetime = 0f;
                    OnParticleReachedTarget.TryInvoke();
                }
                else
                {
                    // t runs from 0 at the edge of the range to 1 at the target and is based on
                    // squared distances. With attractionDistance 10 and a particle 5 away, t = 1 -
                    // 25/100 = 0.75.
                    float t = 1f - (distanceSqr / attractionDistanceSqr);
                    float attractionFactor = attractionCurve.Evaluate(t);
                    // MoveTowards caps the step, so a particle never overshoots the target. The
                    // step is the curve value times force per second, scaled by the frame time.
                    Vector3 newPosition = Vector3.MoveTowards(particle.position, targetPosition, attractionFactor * force * Time.deltaTime);

                    particle.position = newPosition;
                }

                particles[i] = particle;
            }
        }
    }
}
