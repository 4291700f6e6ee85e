/*
 * Builds a BestHttp backend connection whose AWS endpoint is chosen by the device region, falling
 * back to a default endpoint, and applies the configured timeouts and retry count.
 */
using Assets._SuperSpellSaga.Scripts.Tools;

using Galbezo.Network.Connection;
using Galbezo.Network.ConnectionProvider;
using Galbezo.Network.Serializer;

using SuperSpellSaga.Network.ConnectionProvider;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Network.ConnectionProvider {

    [CreateAssetMenu(menuName = "Galbezo/Network/Connection Provider - Best HTTP + AWS", fileName = "BestHttpAwsConnectionProvider", order = 1)]
    public class BestHttpAwsConnectionProvider : AUnityConnectionProvider {

        [SerializeField]
        private RegionConnection[] connectionsPerRegion;

        [SerializeField]
        private AwsConnectionInfo defaultConnection;

        [SerializeField]
        private float connectionTimeout = 2f;

        [SerializeField]
        private float requestTimeout = 10f;

        [SerializeField]
        private int retryCount = 3;

        public override IBackendConnetion RequestConnection() {
            AwsConnectionInfo selectedConnectionInfo = null;
            
            var currentRegion = PreciseLocale.GetRegion();

            if (connectionsPerRegion != null) {
                
                // The loop does not stop at a match, so the last entry whose region list contains
                // the current region wins; if entries A and B both list the region, B is used.
                for (int i = 0; i < connectionsPerRegion.Length; ++ i) {
                    if (connectionsPerRegion[i].regionList.List.Contains(currentRegion)) {
                        selectedConnectionInfo = connectionsPerRegion[i].connection;
                    }
                }
            }

            // Reached when the array is null or no region list holds the current region.
            if (selectedConnectionInfo == null) {
                selectedConnectionInfo = defaultConnection;
            }

            // The selected AwsConnectionInfo is passed in two argument positions; if
            // defaultConnection is also unset, it is null here.
            var connection = new BestHttpBackendConnection(selectedConnectionInfo, new UnityJsonSerializer(), selectedConnectionInfo);
            connection.SetConnectionTimeout(connectionTimeout);
            connection.SetRequestTimeout(requestTimeout);
            connection.SetRetryTime(retryCount);
            return connection;
        }

        /// <summary>
        /// Inspector entry that pairs a list of region strings with the AWS endpoint to use for
        /// them.
        /// </summary>
        [System.Serializable]
        private class RegionConnection {
            [SerializeField]
            internal UnityStringList regionList;
            [SerializeField]
            internal AwsConnectionInfo connection;
        }
    }
}
