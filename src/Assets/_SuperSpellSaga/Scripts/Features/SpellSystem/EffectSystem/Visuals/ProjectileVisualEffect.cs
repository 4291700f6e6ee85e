/*
 * Moves a projectile visual from a start position to a target position over a given duration. It
 * raises started and arrived events around the flight, which listeners such as the projectile
 * audio component subscribe to.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.VisualEffects;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityUtilities.Components;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals
{
    public class ProjectileVisualEffect : VisualEffect
    {
        [SerializeField]
        private ATransformMover mover;

        [SerializeField]
        private UnityEvent onProjectileStarted;

        [SerializeField]
        private UnityEvent onProjectileArrived;

        public UnityEvent OnProjectileStarted
        {
            get { return onProjectileStarted; }
        }

        public UnityEvent OnProjectileArrived
        {
            get { return onProjectileArrived; }
        }

        public void FireSelf(Vector3 startPosition, Vector3 targetPosition, float flightDuration)
        {
            // This is the fire-and-forget form; callers that need to wait can yield Fire directly.
            StartCoroutine(Fire(startPosition, targetPosition, flightDuration));
        }

        public IEnumerator Fire(Vector3 startPosition, Vector3 targetPosition, float flightDuration)
        {
            StartEffect(false);
            GlobalContext.GetService<MatchLogger>().Log("Projectile starts Duration: {0}", flightDuration);
            onProjectileStarted.Invoke();

            // The coroutine waits here until the mover finishes, so arrival fires only after the
            // flight.
            yield return mover.StartMove(transform, startPosition, targetPosition, flightDuration);

            GlobalContext.GetService<MatchLogger>().Log("Projectile arrived");
            // Listeners hear of the arrival before the effect is stopped.
            onProjectileArrived.Invoke();
            StopEffect();
        }
    }
}
