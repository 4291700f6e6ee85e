/*
 * Records that the client is in a room and broadcasts that state on the global connection-state
 * signal. PhotonCallbacksConfig binds it to the joined-room signal and gives it the model instance
 * it registers as IConnectionModel.
 */
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Commands
{
    public class JoinedRoomCommand : ICommand
    {
        private readonly ConnectionModel model;

        public JoinedRoomCommand(ConnectionModel model)
        {
            this.model = model;
        }
        

        public void Execute()
        {
            // The model is written before the dispatch, so listeners that read the model agree
            // with the dispatched value.
            model.ConnectionState = EConnectionState.Room;
            GlobalContext.GetSignal<ConnectionStateUpdatedSignal>().Dispatch(model.ConnectionState);
        }
    }
}
