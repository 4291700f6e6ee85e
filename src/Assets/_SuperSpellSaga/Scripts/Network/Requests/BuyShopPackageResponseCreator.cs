// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "shop/buypackage".
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Sells a shop package of any area for its cost in hard currency, taken from the player that
    /// the login creator keeps, and grants the package's currency rewards; other reward kinds are
    /// not simulated. A player who cannot pay is refused with a BackendException.
    /// </summary>
    public class BuyShopPackageResponseCreator : AResponseCreator<BackendGenericValue<int>>
    {
        private readonly GetUserDataResponseCreator userData;

        public BuyShopPackageResponseCreator(GetUserDataResponseCreator userData)
        {
            this.userData = userData;
        }

        public override object CreateResponse(BackendGenericValue<int> request)
        {
            var user = (BackendUser)userData.CreateResponse();
            ShopPackageDefinition package = FindShopPackage(request.value);

            if (user.hardCurrency < package.CostAsInt)
            {
                throw new BackendException("Not enough hard currency for shop package " + request.value, EBackendErrorCode.Error);
            }

            user.hardCurrency -= package.CostAsInt;

            return GrantRewards(user, package.Reward);
        }

        /// <summary>
        /// Adds the reward's currencies to the player and answers them as the reward result; shared
        /// with the in-app purchase and quest speed-up creators.
        /// </summary>
        internal static BackendRewardResult GrantRewards(BackendUser user, RewardDefinition reward)
        {
            var rewardResult = new BackendRewardResult { user = user };
            foreach (RewardPair rewardPair in reward.RewardList)
            {
                // Adding 1 makes MaxValue reachable, as in the match reward creator.
                int value = (int)UnityEngine.Random.Range(rewardPair.MinValue, rewardPair.MaxValue + 1);

                if (rewardPair.RewardType == ERewardType.SOFT_CURRENCY)
                {
                    user.softCurrency += value;
                    rewardResult.softCurrency += value;
                }
                else if (rewardPair.RewardType == ERewardType.HARD_CURRENCY)
                {
                    user.hardCurrency += value;
                    rewardResult.hardCurrency += value;
                }
            }

            return rewardResult;
        }

        private static ShopPackageDefinition FindShopPackage(int id)
        {
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            for (AreaDefinition area = gameDatabase.FirstArea; area != null; area = area.NextArea)
            {
                var package = area.ShopPackages.Find(shopPackage => shopPackage.Id == id);
                if (package != null)
                {
                    return package;
                }
            }

            throw new BackendException("Unknown shop package " + id, EBackendErrorCode.Error);
        }
    }
}
