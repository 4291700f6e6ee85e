/*
 * Requests a spell upgrade for one hero by posting the hero id and spell id as a generic pair,
 * handled by the default exception handler.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using RSG;
using Galbezo.Network;
using Galbezo.Network.Requests;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class UpgradeSpellBackendRequest : ASuperSpellBackendRequest<UpgradeSpellBackendRequest>
    {
        public const string ID = "spelltree/upgradespell";

        public override string RequestId{
            get { return ID; }
        }
        public override EHttpMethodType MethodType{
            get{ return EHttpMethodType.POST; }
        }

        /// <summary>
        /// Unlike the other request helpers here, withIndicator has no default and must be passed.
        /// </summary>
        public static IPromise SendRequest(string heroId, string spellId, bool withIndicator)
        {
            var postData = new BackendGenericPair<string, string>
            {
                valueOne = heroId,
                valueTwo = spellId
            };
            return SendRequest(postData, withIndicator, DefaultExceptionHandler);
        }
    }
}
