/*
 * Declares the login request type: it reports "user/login" as its request id and GET as its HTTP
 * method to the shared backend request base, and adds no helper of its own for sending.
 */
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network
{
    public class GetUserDataBackendRequest : ASuperSpellBackendRequest<GetUserDataBackendRequest>
    {
        public const string ID = "user/login";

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
