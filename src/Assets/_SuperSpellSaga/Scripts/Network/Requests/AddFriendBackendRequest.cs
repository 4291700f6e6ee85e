/*
 * A POST request to "social/addfriend". Its helper sends the target user's tag and token together
 * in one BackendFriendRequest and expects a BackendFriend back.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class AddFriendBackendRequest : ASuperSpellBackendRequest<AddFriendBackendRequest>
    {
        public const string ID = "social/addfriend";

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
        /// Failures go to LogExceptionHandler, so they are only logged. The result type is fixed to
        /// BackendFriend, unlike the generic helpers elsewhere.
        /// </summary>
        public static IPromise<BackendFriend> SendRequest(string targetUserTag, string targetUserToken, bool withIndicator)
        {
            BackendFriendRequest message = new BackendFriendRequest
                                               {
                                                   targetUserTag = targetUserTag, 
                                                   targetUserToken = targetUserToken
                                               };

            return SendRequest<BackendFriend>( message, withIndicator, LogExceptionHandler );
        }
    }
}
