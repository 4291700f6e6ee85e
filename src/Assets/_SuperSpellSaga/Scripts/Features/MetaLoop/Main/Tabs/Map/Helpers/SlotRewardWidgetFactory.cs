/*
 * Creates the reward widget for a map reward by choosing the prefab registered for the reward's
 * condition type.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers
{
    public class SlotRewardWidgetFactory : ISlotRewardWidgetFactory
    {
        /// <summary>
        /// Holds one prefab per condition type, with keys compared by
        /// EConditionTypeComparer.Instance; registering a type again overwrites its prefab.
        /// </summary>
        private readonly Dictionary<EConditionType, SlotRewardWidget> prefabLookUp;
        private readonly Transform poolParent;

        public SlotRewardWidgetFactory(Transform poolParent)
        {
            this.poolParent = poolParent;
            this.prefabLookUp = new Dictionary<EConditionType, SlotRewardWidget>(EConditionTypeComparer.Instance);
        }

        public void SetPrefab(SlotRewardWidget prefab, int capacity)
        {
            this.prefabLookUp[prefab.RewardConditionType] = prefab;
        }

        /// <summary>
        /// Returns null for a null reward or for a condition type with no registered prefab.
        /// Otherwise it returns a new instance with no parent that has already had Initialize
        /// called.
        /// </summary>
        public SlotRewardWidget InstantiateWidget(MapReward reward)
        {
            if (reward == null)
            {
                return null;
            }
            
            //find prefab for the current condition
            SlotRewardWidget prefab;
            // reward.RewardDefinition must be non-null here, because only the reward itself is
            // checked.
            if (prefabLookUp.TryGetValue(reward.RewardDefinition.ConditionType, out prefab))
            {
                var instance = UnityEngine.Object.Instantiate(prefab);
                instance.Initialize();
                return instance;
            }

            return null;
        }
    }
}
