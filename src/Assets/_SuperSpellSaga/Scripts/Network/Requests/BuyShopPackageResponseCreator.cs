// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "shop/buypackage".
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Sells a shop package of any area for its cost in hard currency, taken from the player that
    /// the login creator keeps, and grants the package's currency, spell point and rune rewards. A
    /// player who cannot pay is refused with a BackendException.
    /// </summary>
    public class BuyShopPackageResponseCreator : AUserResponseCreator<BackendGenericValue<int>>
    {
        public BuyShopPackageResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericValue<int> request)
        {
            ShopPackageDefinition package = FindShopPackage(request.value);

            if (user.hardCurrency < package.CostAsInt)
            {
                throw new BackendException("Not enough hard currency for shop package " + request.value, EBackendErrorCode.Error);
            }

            user.hardCurrency -= package.CostAsInt;

            return GrantRewards(user, package.Reward);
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
