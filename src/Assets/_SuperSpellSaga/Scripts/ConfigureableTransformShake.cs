/*
 * Inspector-driven wrapper over TransformShake: the serialized strength and frequency feed the
 * base StartShaking or Shake calls, either at Awake when startOnAwake is set or on demand,
 * optionally limited by a duration.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts
{
    public class ConfigureableTransformShake : TransformShake
    {
        [SerializeField]
        private bool startOnAwake;

        [SerializeField]
        private Vector3 strength;

        [SerializeField]
        private float frequency;

        private void Awake()
        {
            if (startOnAwake)
            {
                StartShaking();
            }
        }

        public void StartShaking()
        {
            StartShaking(strength, frequency);
        }

        public void StartShaking(TimeSpan duration)
        {
            Shake(strength, duration, frequency);
        }
    }
}
