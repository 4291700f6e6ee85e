/*
 * A detail asset for a friend-bonus reward, holding its name and a minimum score. Both use the
 * Anti-Cheat Toolkit's obscured types, which keep the values encoded in memory. MinScore can also
 * be changed at runtime.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions.RewardDetails
{
    [CreateAssetMenu(fileName = "FriendBonusDetail_", menuName = "SuperSpellSaga/Meta/Rewards/Details/Friend Bonus Details", order = 1)]
    public class FriendBonusDetailsDefinition : ADefinition
    {
        [SerializeField]
        ObscuredString friendBonusName;

        [SerializeField]
        ObscuredInt minScore;


        public ObscuredInt MinScore
        { 
            get { return minScore; } 
            set { minScore = value; }
        }

        public ObscuredString FriendBonusName
        {
            get { return friendBonusName; }
        }
    }
}
