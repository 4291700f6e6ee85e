using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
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
        /// Asking for the lobby starts a connection to the service, which can't be reached: the
        /// failure comes back as the game's ConnectToPhotonFailedSignal.
        /// </summary>
        [Fact]
        public void ConnectingToTheLobbyReportsNoConnection()
        {
            Assert.True(GlobalContext.InstallContext(new GameContext("online", new PhotonCallbacksConfig())));
            var failures = new List<DisconnectCause>();
            System.Action<DisconnectCause> onFailed = failures.Add;
            GlobalContext.GetSignal<ConnectToPhotonFailedSignal>().AddListener(onFailed);
            try
            {
                var connection = GlobalContext.GetModel<IConnectionModel>();
                GlobalContext.GetSignal<ConnectToLobbySignal>().Dispatch();
                Assert.True(connection.IsConnecting);

                Frames.Run(3);

                Assert.Equal(new[] { DisconnectCause.ExceptionOnConnect }, failures);
                Assert.False(connection.IsConnecting);
                Assert.False(connection.IsConnected);
                Assert.False(connection.InLobby);
            }
            finally
            {
                GlobalContext.GetSignal<ConnectToPhotonFailedSignal>().RemoveListener(onFailed);
                Frames.Disconnect();
                GlobalContext.UninstallContext("online");
            }
        }
    }
}
