using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals.PhotonRequestSignals;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class OnlineConnectionTests
    {
        /// <summary>
        /// Asking for the lobby starts a connection to the service, which leads into its lobby: the
        /// connection model is connected and in the lobby, its state Lobby.
        /// </summary>
        [Fact]
        public void ConnectingToTheLobbyJoinsIt()
        {
            Assert.True(GlobalContext.InstallContext(new GameContext("online", new PhotonCallbacksConfig())));
            try
            {
                var connection = GlobalContext.GetModel<IConnectionModel>();
                GlobalContext.GetSignal<ConnectToLobbySignal>().Dispatch();
                Assert.True(connection.IsConnecting);

                Frames.Run(3);

                Assert.False(connection.IsConnecting);
                Assert.True(connection.IsConnected);
                Assert.True(connection.InLobby);
                Assert.Equal(EConnectionState.Lobby, connection.ConnectionState);
            }
            finally
            {
                Frames.Disconnect();
                GlobalContext.UninstallContext("online");
            }
        }
    }
}
