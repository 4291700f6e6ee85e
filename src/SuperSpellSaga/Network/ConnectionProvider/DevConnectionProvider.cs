using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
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
        /// Creates the offline connection: a JsonRequestHandler answers its requests through the
        /// response creators registered by request id, with the fail and delay settings above. The
        /// connection is connected at once, so the fail setting takes hold after the connection
        /// delay and requests sent from then on stay unanswered.
        /// </summary>
        public override IBackendConnetion RequestConnection() {
            var requestHandler = new JsonRequestHandler();
            // The login creator keeps the player; the shop, speed-up and cheat creators change that same
            // player.
            var userData = new GetUserDataResponseCreator();
            requestHandler.AddResponseCreator(GetUserDataBackendRequest.ID, userData);
            requestHandler.AddResponseCreator(BuyShopPackageBackendRequest.ID, new BuyShopPackageResponseCreator(userData));
            requestHandler.AddResponseCreator(BuyIAPBackendRequest.ID, new BuyIAPResponseCreator(userData));
            requestHandler.AddResponseCreator(QuestSpeedUpBackendRequest.ID, new QuestSpeedUpResponseCreator(userData));
            requestHandler.AddResponseCreator(CheatBackendRequest.ID, new CheatResponseCreator(userData));
            requestHandler.AddResponseCreator(CollectMapRewardBackendRequest.ID, new CollectMapRewardResponseCreator());
            requestHandler.AddResponseCreator(GetMatchRewardBackendRequest.ID, new GetMatchRewardRequestResponseCreator());

            var connection = new DevOfflineBackendConnection(requestHandler, new UnityJsonSerializer()) {
                FailConnection = failConnection, ConnectionDelay = connectionDelay, RequestDelay = requestDelay
            };
            connection.Connect(connected => { });
            return connection;
        }
    }
}
