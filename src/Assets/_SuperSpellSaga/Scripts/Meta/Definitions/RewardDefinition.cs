/*
 * Defines a reward: the condition type under which it applies, a list of reward pairs, display
 * descriptions, optional detail assets for spellpoints, quests and friend bonuses, a star count, a
 * duration and a weight. Each RewardPair names a reward type, an optional defined asset and a
 * min/max value. GetDescription prefers the legacy single description and otherwise picks one
 * entry of the descriptions array from the map reward's Id hash. AreaDefinition.GetRewards filters
 * these assets by ConditionType.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Quests;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions.RewardDetails;
using Assets._SuperSpellSaga.Scripts.Meta.Map;


namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    [Serializable]
    public class RewardPair
    {
        [SerializeField]
        ERewardType rewardType;
        [SerializeField]
        ADefinition definedReward;

        /// <summary>
        /// Both bounds are serialized with -1 as their default and can be changed at runtime
        /// through their setters.
        /// </summary>
        [SerializeField]
        float minValue = -1;
        [SerializeField]
        float maxValue = -1;


        public ERewardType RewardType { get { return rewardType; } }

        public float MinValue { get { return minValue; } set { minValue = value; } }

        public float MaxValue { get { return maxValue; } set { maxValue = value; } }

        public ADefinition DefinedReward { get { return definedReward; } }
    }


    [CreateAssetMenu(fileName = "RewardDefinition", menuName = "SuperSpellSaga/Meta/Reward - Definition", order = 1)]
    public class RewardDefinition : ADefinition
    {
        [SerializeField]
        EConditionType conditionType;

        [SerializeField]
        List<RewardPair> rewardList = null;

        [Obsolete]
        [SerializeField]
        RewardDescriptionDefinition description;

        [SerializeField]
        RewardDescriptionDefinition[] descriptions;

        [SerializeField]
        SpellpointRewardDetailsDefinition spellpointRewardDetails = null;

        [SerializeField]
        QuestDetailsDefinition questDetails = null;
        
        [SerializeField]
        FriendBonusDetailsDefinition friendBonusDetails = null;
        
        /// <summary>
        /// Range limits the inspector field to 1–4 stars; values set in code are not clamped.
        /// </summary>
        [Range(1, 4)]
        [SerializeField]
        int starCount = 1;
        [SerializeField]
        int durationInSeconds = -1;
        [SerializeField]
        int weight = 1;


        public int StarCount
        {
            get { return starCount; }
        }

        public int DurationInSeconds
        {
            get { return durationInSeconds; }
            set { durationInSeconds = value; }
        }

        public EConditionType ConditionType
        {
            get { return conditionType; }
        }

        public List<RewardPair> RewardList 
        { 
            get { return rewardList; } 
        }


        public RewardDescriptionDefinition GetDescription(MapReward reward)
        {
            #pragma warning disable CS0612 // Type or member is obsolete
            if (null != description)
            {
                return description;
            }
            #pragma warning restore CS0612 // Type or member is obsolete
            else
            {
                // Gives the same Id the same entry as long as its hash code is the same. For
                // example, a hash of -7 with 3 descriptions gives Abs(-7) % 3 = 1, so
                // descriptions[1]. The array must not be empty, or the modulo throws
                // DivideByZeroException.
                var index = Math.Abs(reward.Id.GetHashCode()) % descriptions.Length;
                return descriptions[index];
            }
        }

        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public QuestDetailsDefinition QuestDetails
        {
            get { return questDetails; }
        }

        public FriendBonusDetailsDefinition FriendBonusDetails
        {
            get { return friendBonusDetails; }
        }

        public SpellpointRewardDetailsDefinition SpellpointRewardDetails
        {
            get { return spellpointRewardDetails; }
        }
    }
}
