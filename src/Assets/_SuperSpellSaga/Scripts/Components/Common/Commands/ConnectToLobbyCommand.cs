/*
 * Starts a Photon connection that joins the lobby automatically, but only when the shared
 * connection model says the client is neither in the lobby nor already connecting, so repeated
 * executes do not stack connection attempts.
 */
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Constants;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Commands
{
    public class ConnectToLobbyCommand : ICommand
    {
        public ConnectToLobbyCommand()
        {
        }

        public void Execute()
        {
            var connectionModel = GlobalContext.GetModel<IConnectionModel>();
            if (!connectionModel.InLobby && !connectionModel.IsConnecting)
            {
                // Set before connecting so the client enters the lobby on its own once the master
                // connection is up.
                PhotonNetwork.autoJoinLobby = true;
                PhotonNetwork.ConnectUsingSettings(GameVersion.PhotonVersion);
            }
        }
    }
}
