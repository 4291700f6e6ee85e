/*
 * A POST request to "social/addfacebookfriends". Its helper wraps the Facebook id list in a
 * BackendGenericValue and sends it with the logging handler, so a failure is logged rather than
 * raised as the failure signal.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class AddFacebookFriendsBackendRequest : ASuperSpellBackendRequest<AddFacebookFriendsBackendRequest>
    {
        public const string ID = "social/addfacebookfriends";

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
        /// The caller chooses TResponse. The list object itself is placed in the message, not a
        /// copy of it.
        /// </summary>
        public static IPromise<TResponse> SendRequest<TResponse>(List<string> facebookIds, bool withIndicator)
        {
            BackendGenericValue<List<string>> message = new BackendGenericValue<List<string>>
                                                            { value = facebookIds};

            return SendRequest<TResponse>( message, withIndicator, LogExceptionHandler );
        }
    }
}
