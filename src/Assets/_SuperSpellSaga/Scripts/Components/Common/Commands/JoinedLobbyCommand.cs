/*
 * Records that the client is in the lobby and broadcasts the new state on the global
 * connection-state signal. PhotonCallbacksConfig binds it to the joined-lobby signal and gives it
 * the same model instance it registers as IConnectionModel.
 */
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Commands
{
    public class JoinedLobbyCommand : ICommand
    {
        private readonly ConnectionModel model;

        public JoinedLobbyCommand(ConnectionModel model)
        {
            this.model = model;
        }
        

        public void Execute()
        {
            // The model is written before the dispatch, so listeners that read the model see the
            // value they receive.
            model.ConnectionState = EConnectionState.Lobby;
            GlobalContext.GetSignal<ConnectionStateUpdatedSignal>().Dispatch(model.ConnectionState);
        }
    }
}
