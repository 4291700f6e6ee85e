/*
 * Audio provider asset that holds a list of definitions and returns them either by index or at
 * random. Random picks avoid returning the same definition twice in a row by remembering the last
 * one chosen. Only the random path with two or more entries updates that memory.
 */
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    [CreateAssetMenu(fileName = "RandomizedAudioProvider", menuName = "SuperSpellSaga/Audio/Provider - Randomized", order = 1)]
    public class RandomizedAudioProvider : AAudioProvider
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(RandomizedAudioProvider));

        public AAudioDefinition[] AudioClips;

        private AAudioDefinition lastPlayed;

        public override int Count
        {
            get
            {
                if(this.AudioClips == null)
                {
                    return 0;
                }
                
                return this.AudioClips.Length;
            }
        }

        /// <summary>
        /// An out-of-range index is logged and returns null rather than throwing. For example,
        /// index 3 on a list of 3 entries fails, as does -1.
        /// </summary>
        public override AAudioDefinition GetAudioClip(int index)
        {
            if (this.AudioClips.Length <= index || index < 0)
            {
                LOGGER.LogError("Index out of boungs, index: {0}, AudioProvider: {1}!", index, this.name);
                return null;
            }
            else
            {
                return this.AudioClips[index];
            }
        }

        public override AAudioDefinition GetAudioClip()
        {
            if (this.AudioClips.Length == 0)
            {
                return null;
            }
            else if (this.AudioClips.Length == 1)
            {
                return this.AudioClips[0];
            }

            // If every entry equals the last one played, as with a list that holds one definition
            // several times, the first entry is returned without a pick, since no different entry
            // exists.
            if (!System.Array.Exists(this.AudioClips, clip => clip != this.lastPlayed))
            {
                return this.AudioClips[0];
            }

            AAudioDefinition audioDefinition = null;

            // At least one entry differs from lastPlayed here, so the loop ends.
            do
            {
                audioDefinition = this.AudioClips[Random.Range(0, this.AudioClips.Length)];
            }
            while (audioDefinition == this.lastPlayed);

            this.lastPlayed = audioDefinition;

            return audioDefinition;
        }
    }
}
