/*
 * A GET request to "reward/collectwincountreward". This type reports only its id and method and
 * defines no helper for sending.
 */
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CollectWinCountRewardBackendRequest : ASuperSpellBackendRequest<CollectWinCountRewardBackendRequest>
    {
        public const string ID = "reward/collectwincountreward";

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
    }
}
