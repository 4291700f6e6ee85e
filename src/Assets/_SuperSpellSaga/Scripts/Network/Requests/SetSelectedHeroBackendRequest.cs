/*
 * A POST request to "user/sethero". Its helper sends the chosen hero id in a BackendString.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class SetSelectedHeroBackendRequest : ASuperSpellBackendRequest<SetSelectedHeroBackendRequest>
    {
        public const string ID = "user/sethero";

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
        /// Returns a non-generic IPromise, so the caller gets completion but no response value.
        /// Failures are only logged.
        /// </summary>
        public static IPromise SendRequest(string heroId, bool withIndicator = false)
        {
            BackendString message = new BackendString { value = heroId };

            return SendRequest(message, withIndicator, LogExceptionHandler);
        }
    }
}
