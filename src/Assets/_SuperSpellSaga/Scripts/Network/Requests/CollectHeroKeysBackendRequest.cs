/*
 * A GET request to "shop/collectherokeys". Its helper sends no body and expects the updated
 * BackendUser back.
 */
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CollectHeroKeysBackendRequest : ASuperSpellBackendRequest<CollectHeroKeysBackendRequest>
    {
        public const string ID = "shop/collectherokeys";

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
                return EHttpMethodType.GET;
            }
        }


        /// <summary>
        /// Uses the default handler, so a failure reaches BackendRequestFailedSignal.
        /// </summary>
        public static IPromise<BackendUser> SendRequest(bool withIndicator)
        {
            return SendRequest<BackendUser>(withIndicator, DefaultExceptionHandler);
        }
    }
}
