// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "match/reward" and "match/areabossreward".
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Local simulation of the match reward endpoints (an ordinary match, and with the area boss's
    /// condition type the area boss fight). It picks a random reward of that condition type from
    /// the kept player's current area, grants it to that player and counts the win.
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
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            AreaDefinition areaDefinition = gameDatabase.GetAreaDefinition(user.areaDefinitionId);

            // If the area has no rewards of the condition type, this list is empty and
            // Random.Range(0,0) returns 0, so the indexing on the next line throws.
            var matchRewardList = areaDefinition.GetRewards(conditionType);

            // The upper bound is exclusive for integers, so every entry has an equal chance.
            var chosenReward = matchRewardList[UnityEngine.Random.Range(0,matchRewardList.Count)];

            // Only currencies are granted here; spell points, runes and map rewards come with the
            // chests that are opened later, and the area and stage stay unchanged.
            BackendRewardResult rewardResult = BuyShopPackageResponseCreator.GrantRewards(user, chosenReward);
            user.stagePoints += STAGE_POINTS;
            user.winCountRewardVictoryCount++;

            return rewardResult;
        }
    }
}
