/*
 * Runtime state of the map. A MapSlot holds at most one active MapReward. Each MapReward keeps a
 * back reference to its owning slot along with its definitions, lock flag, hero slots, assigned
 * heroes and remaining time. GetState derives a reward's progress from its condition type and
 * TimeLeft.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using CodeStage.AntiCheat.ObscuredTypes;

using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Meta.Map
{
    public class MapReward
    {
        public enum ERewardStates
        {
            NotStarted,
            Running,
            Finished
        }

        /// <summary>
        /// Chains to the full constructor with the reward unlocked.
        /// </summary>
        public MapReward(string id, MapSlot owner) : this(id, owner, false)
        {
            ReceivedFromServer = false;
        }

        public MapReward(string id, MapSlot owner, ObscuredBool isLocked)
        {
            ReceivedFromServer = false;
            Id = id;
            Owner = owner;
            IsLocked = isLocked;
        }

        public string Id { get; private set; }
        public MapSlot Owner { get; private set; }
        public RewardDefinition RewardDefinition { get; set; }
        public AreaDefinition AreaDefinition { get; set; }
        public ObscuredBool IsLocked { get; set; }
        public bool ReceivedFromServer { get; set; }
        public List<ManaDefinition> HeroSlots { get; set; }
        public List<Character> AssignedHeroes { get; set; }
        public int TimeLeft { get; set; }

        /// <summary>
        /// Requires RewardDefinition to be set. POPUP rewards count as finished at once. Otherwise
        /// TimeLeft 0 means finished, 30 means running, and any negative value such as -1 means not
        /// started.
        /// </summary>
        public ERewardStates GetState()
        {
            if (RewardDefinition.ConditionType == EConditionType.POPUP)
            {
                return ERewardStates.Finished;
            }

            if (TimeLeft == 0)
            {
                return ERewardStates.Finished;
            }else if (TimeLeft > 0)
            {
                return ERewardStates.Running;
            }
            return ERewardStates.NotStarted;
        }
    }

    public class MapSlot
    {
        public MapSlot(string id, MapSlotDefinition mapSlotDefinition)
        {
            MapSlotDefinition = mapSlotDefinition;
            Id = id;
        }

        public string Id { get; private set; }
        public MapSlotDefinition MapSlotDefinition { get; private set; }
        public MapReward ActiveMapReward { get; set; }

        /// <summary>
        /// True while a reward is attached. CollectMapRewardCommand sets ActiveMapReward back to
        /// null once the reward is collected.
        /// </summary>
        public bool HasActiveMapReward()
        {
            return (ActiveMapReward != null);
        }
    }
}
