/*
 * A POST request to "quest/speedup". Its helper sends the map slot's id paired with the hard
 * currency cost, and uses the default handler so that failures dispatch the failure signal.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class QuestSpeedUpBackendRequest : ASuperSpellBackendRequest<QuestSpeedUpBackendRequest>
    {
        public const string ID = "quest/speedup";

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
        /// withIndicator defaults to false. The cost is sent exactly as given by the caller; for
        /// example, slot "a" with cost 20 becomes the pair ("a", 20).
        /// </summary>
        public static IPromise<T> SendRequest<T>(MapSlot mapSlot, int hardCurrencyCost, bool withIndicator = false)
        {
            return
                SendRequest<T>(
                    new BackendGenericPair<string, int>(){valueOne = mapSlot.Id, valueTwo= hardCurrencyCost, },
                    withIndicator,
                    DefaultExceptionHandler);
        }
    }
}
