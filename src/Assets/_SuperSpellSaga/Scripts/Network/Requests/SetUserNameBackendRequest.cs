/*
 * Posts a new user name to the backend, wrapping the string in a BackendString payload and sending
 * it with the logging exception handler.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using RSG;
using Galbezo.Network;
using Galbezo.Network.Requests;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class SetUserNameBackendRequest : ASuperSpellBackendRequest<SetUserNameBackendRequest>
    {
        public const string ID = "user/setname";
        public override string RequestId{
            get { return ID; }
        }
        public override EHttpMethodType MethodType{
            get{ return EHttpMethodType.POST; }
        }

        /// <summary>
        /// Returns the promise from the inherited SendRequest; withIndicator is passed through
        /// unchanged.
        /// </summary>
        public static IPromise SendRequest(string name, bool withIndicator = false)
        {
            var postData = new BackendString{value = name};
            return SendRequest(postData,withIndicator, LogExceptionHandler);
        }
    }
}
