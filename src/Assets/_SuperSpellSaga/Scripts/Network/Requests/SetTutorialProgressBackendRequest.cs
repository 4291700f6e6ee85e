/*
 * A POST request to "user/updateTutorialProgress". Its helper sends the progress number in a
 * BackendGenericValue of int and returns a promise with no response value.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class SetTutorialProgressBackendRequest : ASuperSpellBackendRequest<SetTutorialProgressBackendRequest>
    {
        public const string ID = "user/updateTutorialProgress";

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
        /// The value is sent as given, with no range check here. Failures are only logged through
        /// LogExceptionHandler.
        /// </summary>
        public static IPromise SendRequest(int tutorialProgress, bool withIndicator)
        {
            BackendGenericValue<int> message = new BackendGenericValue<int> { value = tutorialProgress};
            
            return SendRequest(message, withIndicator, LogExceptionHandler);
        }
    }
}
