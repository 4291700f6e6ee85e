/*
 * Jitters this transform's local position around a resting point. Shake and StartShaking first
 * stop any active shake, then start PerformShake, which records the resting point, moves to scaled
 * random offsets and restores it when time runs out.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts
{
    public class TransformShake : MonoBehaviour
    {
        public bool IsShaking { get; private set; }

        private Vector3 origin;

        private void Awake()
        {
            IsShaking = false;
            origin = transform.localPosition;
        }

        public void StartShaking(Vector3 directionStrength, float frequencyInSeconds)
        {
            // Runs for one hour unless StopShaking ends it first.
            Shake(directionStrength, TimeSpan.FromHours(1), frequencyInSeconds);
        }

        public Coroutine Shake(Vector3 directionalStrengths, TimeSpan duration, float frequencyInSeconds)
        {
            // Restoring the resting point first keeps PerformShake from recording a displaced
            // position as origin.
            StopShaking();

            return StartCoroutine(PerformShake(directionalStrengths, duration, frequencyInSeconds));
        }

        public void StopShaking()
        {
            if (IsShaking)
            {
                // This halts every coroutine on this component, not only the shake.
                StopAllCoroutines();
                IsShaking = false;
                transform.localPosition = origin;
            }
        }

        private IEnumerator PerformShake(Vector3 directionalStrengths, TimeSpan duration, float frequency)
        {
            IsShaking = true;

            origin = transform.localPosition;
            var waitYield = new WaitForSeconds(frequency);
            float remainingDuration = (float) duration.TotalSeconds;

            while (remainingDuration > 0)
            {
                // Each component lies within [-1, 1], so strengths (0.2, 0, 0) move only along x,
                // by at most 0.2 units.
                var offset = UnityEngine.Random.insideUnitSphere;
                offset.x *= directionalStrengths.x;
                offset.y *= directionalStrengths.y;
                offset.z *= directionalStrengths.z;
                transform.localPosition = origin + offset;

                float waitStart = Time.time;

                yield return waitYield;

                // Measured game time is subtracted because a wait can last longer than requested.
                remainingDuration -= Time.time - waitStart;
            }

            IsShaking = false;
            transform.localPosition = origin;
        }
    }
}
