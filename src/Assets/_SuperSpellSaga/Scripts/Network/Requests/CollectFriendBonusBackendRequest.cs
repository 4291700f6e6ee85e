/*
 * A GET request to "reward/collectfriendbonus". Its helper sends no message body and expects a
 * BackendRewardResult.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CollectFriendBonusBackendRequest : ASuperSpellBackendRequest<CollectFriendBonusBackendRequest>
    {
        public const string ID = "reward/collectfriendbonus";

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
        /// Only the indicator flag and the default handler are passed, so a failure dispatches the
        /// failure signal.
        /// </summary>
        public static IPromise<BackendRewardResult> SendRequest(bool withIndicator)
        {
            return SendRequest<BackendRewardResult>(withIndicator, DefaultExceptionHandler);
        }
    }
}
