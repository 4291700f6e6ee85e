/*
 * A POST request to "shop/buyiap". Its helper turns a purchased IAP package and the store receipt
 * data into a BackendIAPData carrying the definition id, the store and the payload.
 */
using System;

using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class BuyIAPBackendRequest : ASuperSpellBackendRequest<BuyIAPBackendRequest>
    {
        public const string ID = "shop/buyiap";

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


        /// <summary>
        /// Unlike most helpers here, the caller supplies the exception handler, so the purchase
        /// flow decides how failures are reported.
        /// </summary>
        public static IPromise<TResponse> SendRequest<TResponse>(IIAPPackage iapPackage, IAPData iapData, bool withIndicator, Action<Exception> exceptionHandler)
        {
            // The package must be an InAppPurchaseDefinition. For any other type the as-cast gives
            // null, and reading Id on the next line throws.
            InAppPurchaseDefinition iapDefinition = iapPackage as InAppPurchaseDefinition;
            BackendIAPData backendIAPData = new BackendIAPData { definitionId = (int)iapDefinition.Id, store = iapData.Store, payload = iapData.Payload};
            
            return SendRequest<TResponse>(backendIAPData, withIndicator, exceptionHandler);
        }
    }
}
