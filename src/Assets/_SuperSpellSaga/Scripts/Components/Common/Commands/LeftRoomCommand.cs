/*
 * Recomputes the connection state from Photon's flags after the room is left: NotConnected when
 * disconnected, Lobby when still inside a lobby, otherwise unchanged. It then broadcasts the
 * result. PhotonCallbacksConfig binds it to the left-room signal.
 */
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Commands
{
    public class LeftRoomCommand : ICommand
    {
        private readonly ConnectionModel model;

        public LeftRoomCommand(ConnectionModel model)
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
            // Runs on every path, so a client that is connected but outside any lobby re-sends its
            // previous state, for example Room.
            GlobalContext.GetSignal<ConnectionStateUpdatedSignal>().Dispatch(model.ConnectionState);
        }
    }
}
