/*
 * A POST request to "shop/buypackage". Its helper sends the shop package definition's id as an int
 * and uses the default handler, so a failure dispatches BackendRequestFailedSignal.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class BuyShopPackageBackendRequest : ASuperSpellBackendRequest<BuyShopPackageBackendRequest>
    {
        public const string ID = "shop/buypackage";

        public override string RequestId
        {
            get
            {
                return ID;
            }
        }

        public override EHttpMethodType MethodType
        {
            get
            {
                return EHttpMethodType.POST;
            }
        }


        public static IPromise<TResponse> SendRequest<TResponse>(ShopPackageDefinition shopPackage, bool withIndicator)
        {
            // The enum-typed Id is cast to int; for example, an Id whose underlying value is 4 is
            // sent as 4.
            BackendGenericValue<int> message = new BackendGenericValue<int> {value = (int)shopPackage.Id };

            return SendRequest<TResponse>(message, withIndicator, DefaultExceptionHandler);
        }
    }
}
