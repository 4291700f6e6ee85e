/*
 * Turns reward types into RewardCell prefabs listed in the inspector and instantiates them on
 * request. Awake builds the lookup, so SupportsReward and CreateCell work only after it has run.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Helpers;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers
{
    public class RewardCellFactory : MonoBehaviour
    {
        [SerializeField] [FormerlySerializedAs("rendererLookUp")] private Entry[] rendererPrefabs;

        private Dictionary<ERewardType, RewardCell> rendererLookUp;

        private void Awake()
        {
            // The lookup compares keys with ERewardTypeComparer rather than the default comparer.
            rendererLookUp = new Dictionary<ERewardType, RewardCell>(ERewardTypeComparer.Instance);

            foreach (var rendererEntry in rendererPrefabs)
            {
                // Dictionary.Add throws ArgumentException if two entries share a reward type.
                rendererLookUp.Add(rendererEntry.RewardType, rendererEntry.Renderer);
            }
        }

        public bool SupportsReward(ERewardType rewardType)
        {
            return rendererLookUp.ContainsKey(rewardType);
        }

        public RewardCell CreateCell(ERewardType rewardType)
        {
            RewardCell prefab;

            // An unsupported type yields null. A supported type yields a new instance with no
            // parent.
            return rendererLookUp.TryGetValue(rewardType, out prefab) ? Instantiate(prefab) : null;
        }

        [System.Serializable]
        private class Entry
        {
            public ERewardType RewardType;
            public RewardCell Renderer;
        }
    }
}
