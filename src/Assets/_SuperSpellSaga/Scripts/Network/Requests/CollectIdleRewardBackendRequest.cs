/*
 * A GET request to "reward/collectidlereward". Its helper sends no body and expects a
 * BackendRewardResult.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CollectIdleRewardBackendRequest : ASuperSpellBackendRequest<CollectIdleRewardBackendRequest>
    {
        public const string ID = "reward/collectidlereward";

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
        /// Failures dispatch the failure signal through DefaultExceptionHandler.
        /// </summary>
        public static IPromise<BackendRewardResult> SendRequest(bool withIndicator)
        {
            return SendRequest<BackendRewardResult>(withIndicator, DefaultExceptionHandler);
        }
    }
}
