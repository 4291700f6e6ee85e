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
    /// Local simulation of the match reward endpoints (an ordinary match, and with the area boss's
    /// condition type the area boss fight). For a match the kept player won, it picks a random reward
    /// of that condition type from the player's current area, grants it to that player and counts the
    /// win; a match the player lost earns nothing.
    /// </summary>
    public class GetMatchRewardRequestResponseCreator : AUserResponseCreator<BackendMatchResult>
    {
        /// <summary>
        /// Every simulated win adds this many stage points. For example, 120 stage points become
        /// 170.
        /// </summary>
        private const int STAGE_POINTS = 50;

        private readonly EConditionType conditionType;

        public GetMatchRewardRequestResponseCreator(GetUserDataResponseCreator userData, EConditionType conditionType) : base(userData)
        {
            this.conditionType = conditionType;
        }

        protected override object CreateResponse(BackendUser user, BackendMatchResult request)
        {
            // The game asks after a match the bot won too: the loser gets no reward and no win, and
            // is answered unchanged.
            if (request.winnerId != user.id)
            {
                return new BackendRewardResult { user = user };
            }

            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            AreaDefinition areaDefinition = gameDatabase.GetAreaDefinition(user.areaDefinitionId);
            var areaRewardList = areaDefinition.Rewards;

            // If the area has no rewards of the condition type, this list is empty and
            // Random.Range(0,0) returns 0, so the indexing on the next line throws.
            var matchRewardList = areaRewardList.FindAll((reward)=> reward.ConditionType == conditionType); 

            // The upper bound is exclusive for integers, so every entry has an equal chance.
            var chosenReward = matchRewardList[UnityEngine.Random.Range(0,matchRewardList.Count)];


            BackendRewardResult rewardResult = new BackendRewardResult();
            // Only the reward fields set by AddReward change on the kept player.
            chosenReward.RewardList.ForEach(reward => AddReward(user, reward, rewardResult));

            // The area and stage stay unchanged; only the stage points and the win count go up. The
            // answer names the stage points won, as the match reward's readers expect.
            user.stagePoints += STAGE_POINTS;
            KeepScore(user);
            rewardResult.stagePoints = STAGE_POINTS;
            user.winCountRewardVictoryCount++;
            rewardResult.user = user;

            return rewardResult;
        }

        private void AddReward(BackendUser user,
                               RewardPair rewardPair,
                               BackendRewardResult rewardResult)
        {
            // Adding 1 makes MaxValue reachable. For example, Min 10 and Max 20 gives values from
            // 10 to 20.
            int randomValue = (int)UnityEngine.Random.Range(rewardPair.MinValue, rewardPair.MaxValue + 1);

            switch (rewardPair.RewardType)
            {
                case ERewardType.SOFT_CURRENCY:
                    user.softCurrency += randomValue;
                    rewardResult.softCurrency += randomValue;
                    break;

                case ERewardType.HARD_CURRENCY:
                    user.hardCurrency += randomValue;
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
