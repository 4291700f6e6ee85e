/*
 * Recomputes the connection state from Photon's live flags after the lobby is left, then
 * broadcasts it. If not connected, the state becomes NotConnected. If connected and still inside a
 * lobby, it becomes Lobby. If connected outside any lobby, the model keeps its previous value.
 */
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Commands
{
    public class LeftLobbyCommand : ICommand
    {
        private readonly ConnectionModel model;

        public LeftLobbyCommand(ConnectionModel model)
        {
            this.model = model;
        }
        

        public void Execute()
        {
            if (!PhotonNetwork.connected)
            {
                model.ConnectionState = EConnectionState.NotConnected;
            }
            else if (PhotonNetwork.insideLobby)
            {
                model.ConnectionState = EConnectionState.Lobby;
            }
            // Runs on every path, so in the connected-but-no-lobby case the unchanged previous
            // state is sent again.
            GlobalContext.GetSignal<ConnectionStateUpdatedSignal>().Dispatch(model.ConnectionState);
        }
    }
}
