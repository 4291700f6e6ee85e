/*
 * Provides an offline backend for development, set up in the inspector. It builds a
 * JsonRequestHandler, registers one response creator per request id, wraps the handler in a
 * DevOfflineBackendConnection with the inspector's fail and delay settings, and starts the
 * connection before returning it. Every creator besides the login one receives the same
 * GetUserDataResponseCreator, so they all act on one shared set of player data.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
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
        /// <summary>
        /// Copied to the connection's FailConnection when RequestConnection runs; changing the
        /// asset later does not affect a connection already created.
        /// </summary>
        [SerializeField]
        private bool failConnection;

        /// <summary>
        /// Both delays are copied into the connection at creation, in the same way as
        /// failConnection.
        /// </summary>
        [SerializeField]
        private float connectionDelay = 3f;

        [SerializeField]
        private float requestDelay = 0.5f;
        
        /// <summary>
        /// Creates the offline connection: a JsonRequestHandler answers its requests through the
        /// response creators registered by request id, with the fail and delay settings above. The
        /// connection is connected at once, so the fail setting takes hold after the connection
        /// delay and requests sent from then on fail as with no network.
        /// </summary>
        public override IBackendConnetion RequestConnection() {
            var requestHandler = new JsonRequestHandler();
            // The login creator keeps the players by id; the other creators read and change the player
            // of the request's user.
            var userData = new GetUserDataResponseCreator(requestHandler);
            requestHandler.AddResponseCreator(GetUserDataBackendRequest.ID, userData);
            requestHandler.AddResponseCreator(BuyShopPackageBackendRequest.ID, new BuyShopPackageResponseCreator(userData));
            requestHandler.AddResponseCreator(BuyIAPBackendRequest.ID, new BuyIAPResponseCreator(userData));
            requestHandler.AddResponseCreator(QuestSpeedUpBackendRequest.ID, new QuestSpeedUpResponseCreator(userData));
            requestHandler.AddResponseCreator(CheatBackendRequest.ID, new CheatResponseCreator(userData));
            requestHandler.AddResponseCreator(CollectMapRewardBackendRequest.ID, new CollectMapRewardResponseCreator(userData));
            // Match and area boss rewards use the same creator class and differ only in the
            // condition type passed.
            requestHandler.AddResponseCreator(GetMatchRewardBackendRequest.ID, new GetMatchRewardRequestResponseCreator(userData, EConditionType.MATCH_REWARD));
            requestHandler.AddResponseCreator(GetAreaBossRewardBackendRequest.ID, new GetMatchRewardRequestResponseCreator(userData, EConditionType.MATCH_REWARD_AREA_BOSS));
            requestHandler.AddResponseCreator(CollectWinCountRewardBackendRequest.ID, new CollectWinCountRewardResponseCreator(userData));
            requestHandler.AddResponseCreator(CollectIdleRewardBackendRequest.ID, new CollectIdleRewardResponseCreator(userData));
            requestHandler.AddResponseCreator(CollectHeroKeysBackendRequest.ID, new CollectHeroKeysResponseCreator(userData));
            requestHandler.AddResponseCreator(CollectFriendBonusBackendRequest.ID, new CollectFriendBonusResponseCreator(userData));
            requestHandler.AddResponseCreator(GetTopPlayerListBackendRequest.ID, new GetTopPlayerListResponseCreator(userData));
            requestHandler.AddResponseCreator(GetFriendListBackendRequest.ID, new GetFriendListResponseCreator(userData));
            requestHandler.AddResponseCreator(AddFriendBackendRequest.ID, new AddFriendResponseCreator(userData));
            requestHandler.AddResponseCreator(SetSelectedSpellBackendRequest.ID, new SetSelectedSpellResponseCreator(userData));
            requestHandler.AddResponseCreator(UpgradeSpellBackendRequest.ID, new UpgradeSpellResponseCreator(userData));
            requestHandler.AddResponseCreator(StartQuestBackendRequest.ID, new StartQuestResponseCreator(userData));
            // Sets active on every hero whose id equals the requested value and clears it on all
            // others; an unknown id leaves no hero active.
            requestHandler.AddResponseCreator(SetSelectedHeroBackendRequest.ID, new UpdateUserResponseCreator<BackendString>(userData,
                (user, request) => user.heroList.ForEach(hero => hero.active = hero.id == request.value)));
            // The chained assignment writes the requested name to both the user and its public
            // profile; a null publicProfile would throw here.
            requestHandler.AddResponseCreator(SetUserNameBackendRequest.ID, new UpdateUserResponseCreator<BackendString>(userData,
                (user, request) => user.name = user.publicProfile.name = request.value));
            // The requested int replaces tutorialProgress outright.
            requestHandler.AddResponseCreator(SetTutorialProgressBackendRequest.ID, new UpdateUserResponseCreator<BackendGenericValue<int>>(userData,
                (user, request) => user.tutorialProgress = request.value));

            // Inspector values are copied into the connection's properties through the object
            // initializer.
            var connection = new DevOfflineBackendConnection(requestHandler, new UnityJsonSerializer()) {
                FailConnection = failConnection, ConnectionDelay = connectionDelay, RequestDelay = requestDelay
            };
            // Connect is started before the connection is returned, and its callback ignores the
            // connected result.
            connection.Connect(connected => { });
            return connection;
        }
    }
}
