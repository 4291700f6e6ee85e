using Assets._SuperSpellSaga.Scripts.Tools;

using Galbezo.Network.Connection;
using Galbezo.Network.ConnectionProvider;
using Galbezo.Network.DevTest;
using Galbezo.Network.Serializer;

using SuperSpellSaga.Network.ConnectionProvider;
using SuperSpellSaga.Network.DevTest;

using UnityEngine;

namespace SuperSpellSaga.Network.ConnectionProvider {

    [CreateAssetMenu(menuName = "Galbezo/Network/Connection Provider - Dev", fileName = "DevConnectionProvider", order = 1)]
    public class DevConnectionProvider : AUnityConnectionProvider {
        [SerializeField]
        private bool failConnection;

        [SerializeField]
        private float connectionDelay = 3f;

        [SerializeField]
        private float requestDelay = 0.5f;
        
        /// <summary>
        /// Creates the offline connection: a JsonRequestHandler answers its requests, with the fail
        /// and delay settings above.
        /// </summary>
        public override IBackendConnetion RequestConnection() {
            return new DevOfflineBackendConnection(new JsonRequestHandler(), new UnityJsonSerializer()) {
                FailConnection = failConnection, ConnectionDelay = connectionDelay, RequestDelay = requestDelay
            };
        }
    }
}
