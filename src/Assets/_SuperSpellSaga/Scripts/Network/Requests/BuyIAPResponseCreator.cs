// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "shop/buyiap".
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

using UnityEngine.Purchasing;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Takes a reported in-app purchase of any area's package as paid when it comes with a store
    /// receipt, and grants the package's currency, spell point and rune rewards to the player that
    /// the login creator keeps. A bought non-consumable is recorded as owned.
    /// An unknown package or a purchase with no receipt is refused with a BackendException.
    /// </summary>
    public class BuyIAPResponseCreator : AUserResponseCreator<BackendIAPData>
    {
        public BuyIAPResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendIAPData request)
        {
            InAppPurchaseDefinition package = FindIAPPackage(request.definitionId);

            if (string.IsNullOrEmpty(request.store) || string.IsNullOrEmpty(request.payload))
            {
                throw new BackendException("No store receipt for in-app package " + request.definitionId, EBackendErrorCode.Error);
            }

            if (package.ProductType == ProductType.NonConsumable)
            {
                user.boughtNonConsumableProducts.Add(request.definitionId);
            }

            return GrantRewards(user, package.Reward);
        }

        private static InAppPurchaseDefinition FindIAPPackage(int id)
        {
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            for (AreaDefinition area = gameDatabase.FirstArea; area != null; area = area.NextArea)
            {
                var package = area.IAPPackages.Find(iapPackage => iapPackage.Id == id);
                if (package != null)
                {
                    return package;
                }
            }

            throw new BackendException("Unknown in-app package " + id, EBackendErrorCode.Error);
        }
    }
}
