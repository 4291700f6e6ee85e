/*
 * Audio definition asset that pairs one clip with a volume range and a pitch range. Each read of
 * Volume or Pitch draws a fresh random value from its range, and the setters let code change the
 * ranges at runtime.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    [CreateAssetMenu(fileName = "AudioRangedVolumePitchDefinition",
        menuName = "SuperSpellSaga/Audio/Ranged Volume and Pitch", order = 1)]
    public class AudioRangedVolumePitchDefinition : AAudioDefinition
    {
        [SerializeField] private AudioClip audioClip;
        [SerializeField] private float pitchMin = 0.3f;
        [SerializeField] private float pitchMax = 2.5f;
        [SerializeField] private float volumeMin = 0.5f;
        [SerializeField] private float volumeMax = 1f;

        public override AudioClip AudioClip { get { return this.audioClip; } }
        /// <summary>
        /// Random.Range with floats can return either bound, so with the defaults a read lies
        /// between 0.5 and 1. Two reads give different values, so read each property once per sound
        /// played.
        /// </summary>
        public override float Volume { get { return Random.Range(this.volumeMin, this.volumeMax); } }
        public override float Pitch { get { return Random.Range(this.pitchMin, this.pitchMax); } }

        public float PitchMin
        {
            get { return this.pitchMin; }
            set { this.pitchMin = value; }
        }

        public float PitchMax
        {
            get { return this.pitchMax; }
            set { this.pitchMax = value; }
        }

        public float VolumeMin
        {
            get { return this.volumeMin; }
            set { this.volumeMin = value; }
        }

        public float VolumeMax
        {
            get { return this.volumeMax; }
            set { this.volumeMax = value; }
        }

        public void SetAudioClip(AudioClip audioClip)
        {
            this.audioClip = audioClip;
        }
    }
}
