/*
 * Serializable wave definition that holds an index and a list of tutorial spawn entries. Both are
 * filled from serialized fields, not through a constructor. Enumerating the wave and calling
 * GetSpawnVos hand out the same underlying list.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs
{
    [System.Serializable]
    public class TutorialWaveVO : IEnumerable<TutorialEntrySpawnVO>
    {
        [SerializeField] private int waveIndex;
        [SerializeField] private List<TutorialEntrySpawnVO> spawnVos;

        public int WaveIndex => waveIndex;

        /// <summary>
        /// Returns a Collection of the VOs that will spawn cards in this wave.
        /// </summary>
        public IEnumerable<TutorialEntrySpawnVO> GetSpawnVos() => spawnVos;

        public IEnumerator<TutorialEntrySpawnVO> GetEnumerator()
        {
            // Delegates to the list's enumerator, so a foreach over the wave visits the spawn
            // entries in stored order.
            return spawnVos.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
