/*
 * A POST request to "reward/collectmapreward". Its helper sends the map slot's string id and
 * expects a BackendRewardResult.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CollectMapRewardBackendRequest : ASuperSpellBackendRequest<CollectMapRewardBackendRequest>
    {
        public const string ID = "reward/collectmapreward";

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
        /// Only the slot's Id goes into the message; nothing else from the slot is sent. Failures
        /// dispatch the failure signal.
        /// </summary>
        public static IPromise<BackendRewardResult> SendRequest(MapSlot mapSlot, bool withIndicator)
        {
            BackendGenericValue<string> message = new BackendGenericValue<string> { value = mapSlot.Id };

            return SendRequest<BackendRewardResult>(message, withIndicator, DefaultExceptionHandler);
        }
    }
}
