using System;

using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Local simulation of the match reward endpoint. It picks a random match reward from the
    /// player's current area and builds the updated user data.
    /// </summary>
    public class GetMatchRewardRequestResponseCreator : AResponseCreator<BackendMatchResult>
    {
        /// <summary>
        /// Every simulated win adds this many stage points. For example, 120 stage points become
        /// 170.
        /// </summary>
        private const int STAGE_POINTS = 50;



        public override object CreateResponse(BackendMatchResult request)
        {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            AreaDefinition areaDefinition = gameDatabase.GetAreaDefinition(playerProfile.AreaDefinitionId.Value);
            var areaRewardList = areaDefinition.Rewards;

            // If the area has no MATCH_REWARD entries, this list is empty and Random.Range(0,0)
            // returns 0, so the indexing on the next line throws.
            var matchRewardList = areaRewardList.FindAll((reward)=> reward.ConditionType == EConditionType.MATCH_REWARD); 

            // The upper bound is exclusive for integers, so every entry has an equal chance.
            var chosenReward = matchRewardList[UnityEngine.Random.Range(0,matchRewardList.Count)];


            BackendRewardResult rewardResult = new BackendRewardResult();
            BackendUser user = new BackendUser();
            // Only the reward fields set by AddReward are filled in; the other user fields keep
            // their defaults.
            chosenReward.RewardList.ForEach(reward => AddReward(playerProfile, user, reward, rewardResult));

            var stagePoint = playerProfile.StagePoints + STAGE_POINTS;

            // The area and stage stay unchanged; only the stage points go up.
            user.areaDefinitionId = playerProfile.AreaDefinitionId.Value;
            user.stageDefinitionId = playerProfile.StageDefinitionId.Value;
            user.stagePoints = stagePoint;
            rewardResult.user = user;

            return rewardResult;
        }

        private void AddReward(PlayerProfileVO profile,
                               BackendUser user,
                               RewardPair rewardPair,
                               BackendRewardResult rewardResult)
        {
            // Adding 1 makes MaxValue reachable. For example, Min 10 and Max 20 gives values from
            // 10 to 20.
            int randomValue = (int)UnityEngine.Random.Range(rewardPair.MinValue, rewardPair.MaxValue + 1);

            switch (rewardPair.RewardType)
            {
                case ERewardType.SOFT_CURRENCY:
                    // This is an absolute total: the profile's value plus the roll. If a pair
                    // repeats a type, the later roll overwrites the total, while rewardResult
                    // keeps adding.
                    user.softCurrency = (int)profile.SoftCurrency + randomValue;
                    rewardResult.softCurrency += randomValue;
                    break;

                case ERewardType.HARD_CURRENCY:
                    user.hardCurrency = (int)profile.HardCurrency + randomValue;
                    rewardResult.hardCurrency += randomValue;
                    break;
                
                case ERewardType.HERO_RUNES:
                    //DO NOT ADD. THIS IS REWARDED WHEN HERO CHEST IS OPENED!
                    break;

                case ERewardType.SPELL_POINTS:
                    //DO NOT ADD. THIS IS REWARDED WHEN HERO CHEST IS OPENED!
                    break;

                case ERewardType.STAGE_POINTS:
                    //DO NOT ADD. THIS IS WORKED ON LOCAL DATA!!
                    break;

                case ERewardType.MAP_REWARD:
                    //DO NOT ADD. THIS IS REWARDED WHEN MAP CHEST IS OPENED!
                    break;

                default:
                    // A reward type not listed here throws, so any new type needs a case of its
                    // own.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
