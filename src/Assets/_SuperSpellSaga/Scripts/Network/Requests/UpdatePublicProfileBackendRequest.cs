/*
 * Sends the player's public profile to the backend; only the FacebookId of the given Friend is
 * copied into the BackendFriend payload, and failures go to the logging exception handler.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using RSG;
using Galbezo.Network;
using Galbezo.Network.Requests;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class UpdatePublicProfileBackendRequest : ASuperSpellBackendRequest<UpdatePublicProfileBackendRequest>
    {
        public const string ID = "social/updatefriend";        
        
        public override string RequestId{
            get { return ID; }
        }
        public override EHttpMethodType MethodType{
            get{ return EHttpMethodType.POST; }
        }

        /// <summary>
        /// A null profile throws here before any request is made.
        /// </summary>
        public static IPromise SendRequest(Friend publicProfile, bool withIndicator = false)
        {
            BackendFriend postData = new BackendFriend
            {
                facebookId = publicProfile.FacebookId
            };
            return SendRequest(postData, withIndicator, LogExceptionHandler);
        }
    }
}
