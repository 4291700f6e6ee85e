/*
 * An asset for one map slot, holding only the reward granted when the slot is unlocked, which is
 * read through UnlockReward.
 */
using UnityEngine;

using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    [CreateAssetMenu(fileName = "MapSlotDefinition", menuName = "SuperSpellSaga/Meta/Map Slot - Definition", order = 1)]
    public class MapSlotDefinition : ADefinition
    {
        [SerializeField]
        RewardDefinition unlockReward;


        public RewardDefinition UnlockReward { get { return unlockReward; } }
    }
}
