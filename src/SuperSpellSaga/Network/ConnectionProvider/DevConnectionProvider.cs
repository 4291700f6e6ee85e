using Assets._SuperSpellSaga.Scripts.Tools;

using Galbezo.Network.Connection;
using Galbezo.Network.ConnectionProvider;
using Galbezo.Network.Serializer;

using SuperSpellSaga.Network.ConnectionProvider;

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
        /// Always returns null, so the fail and delay settings above have no effect here.
        /// </summary>
        public override IBackendConnetion RequestConnection() {
            return null;
        }
    }
}
