/*
 * A POST request to "cheat". Its helper sends the cheat text wrapped in a BackendString.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class CheatBackendRequest : ASuperSpellBackendRequest<CheatBackendRequest>
    {
        public const string ID = "cheat";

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
        /// The text is sent as given. Failures are only logged through LogExceptionHandler, not
        /// signalled.
        /// </summary>
        public static IPromise<TResponse> SendRequest<TResponse>(string cheat, bool withIndicator)
        {
            BackendString message = new BackendString { value = cheat };
            
            return SendRequest<TResponse>(message, withIndicator, LogExceptionHandler);
        }
    }
}
