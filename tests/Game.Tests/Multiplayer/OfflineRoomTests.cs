using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class OfflineRoomTests
    {
        /// <summary>
        /// A bot match runs in offline mode: the client counts as connected, and a room made the way
        /// the matchmaking makes one is joined, which the callback component reports as signals.
        /// </summary>
        [Fact]
        public void OfflineModeCreatesAndJoinsARoom()
        {
            Assert.True(GlobalContext.InstallContext(new GameContext("offline-room", new PhotonCallbacksConfig())));
            var created = 0;
            var states = new List<EConnectionState>();
            System.Action onCreated = () => created++;
            System.Action<EConnectionState> onState = states.Add;
            GlobalContext.GetSignal<RoomCreatedSignal>().AddListener(onCreated);
            GlobalContext.GetSignal<ConnectionStateUpdatedSignal>().AddListener(onState);
            try
            {
                PhotonNetwork.offlineMode = true;
                Frames.Run(3);
                var roomOptions = new RoomOptions { MaxPlayers = 2, EmptyRoomTtl = -1, PlayerTtl = -1 };
                Assert.True(PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default));
                Frames.Run(3);

                var connection = GlobalContext.GetModel<IConnectionModel>();
                Assert.True(connection.IsConnected);
                Assert.True(connection.InRoom);
                Assert.Equal(EConnectionState.Room, connection.ConnectionState);
                Assert.Equal(1, created);
                Assert.Equal(new[] { EConnectionState.Room }, states);
                Assert.Equal(1, PhotonNetwork.room.PlayerCount);
            }
            finally
            {
                GlobalContext.GetSignal<RoomCreatedSignal>().RemoveListener(onCreated);
                GlobalContext.GetSignal<ConnectionStateUpdatedSignal>().RemoveListener(onState);
                Frames.Disconnect();
                GlobalContext.UninstallContext("offline-room");
            }
        }
    }
}
