// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "reward/collectmapreward".
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Collects the reward of a map slot (its id): the slot's reward is granted to the kept player
    /// and the slot gets a new quest, as a new player's slot does. A slot without a reward is
    /// refused with a BackendException.
    /// </summary>
    public class CollectMapRewardResponseCreator : AUserResponseCreator<BackendGenericValue<string>>
    {
        public CollectMapRewardResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericValue<string> request)
        {
            return Collect(user, FindQuestSlot(user, request.value));
        }

        /// <summary>
        /// Grants the reward of the map slot to the player and fills the slot again with the quest
        /// of its place in the player's slot list; shared with the quest speed-up.
        /// </summary>
        internal static BackendRewardResult Collect(BackendUser user, BackendMapSlot mapSlot)
        {
            var reward = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetRewardDefinition(mapSlot.mapReward.rewardDefinitionId);
            mapSlot.mapReward = GetUserDataResponseCreator.CreateQuest(GetArea(user), user.mapSlotList.IndexOf(mapSlot));
            return BuyShopPackageResponseCreator.GrantRewards(user, reward);
        }
    }
}
