/*
 * A GET request to "social/getfriendlist". This type reports only its id and method, with no
 * helper for sending.
 */
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class GetFriendListBackendRequest : ASuperSpellBackendRequest<GetFriendListBackendRequest>
    {
        public const string ID = "social/getfriendlist";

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
