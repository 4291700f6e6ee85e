/*
 * Wires Photon callbacks into the game's signal system. It creates one ConnectionModel, registers
 * it as IConnectionModel, and binds the joined-lobby, joined-room and left-room signals to
 * commands that all update that same instance. It then makes sure a PhotonCallbackComponent
 * exists; that component turns Photon callbacks into those signals.
 */
using Assets._SuperSpellSaga.Scripts.Components.Common.Commands;
using Assets._SuperSpellSaga.Scripts.Components.Common.Components;
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Configs
{
    public class PhotonCallbacksConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            var connectionModel = new ConnectionModel();
            binder.BindModel<IConnectionModel>(connectionModel);

            var signals = GlobalContext.Signals;
            binder.SignalBinder.BindCommand(signals.Get<JoinedLobbySignal>(), new JoinedLobbyCommand(connectionModel));
            binder.SignalBinder.BindCommand(signals.Get<JoinedRoomSignal>(), new JoinedRoomCommand(connectionModel));
            binder.SignalBinder.BindCommand(signals.Get<LeftRoomSignal>(), new LeftRoomCommand(connectionModel));
            
            
            
            // With dontDestroyOnLoad false the callback object goes away on a scene change. A
            // later Ensure or Get builds a new one, because the destroyed cached reference then
            // compares equal to null.
            ComponentSingleton<PhotonCallbackComponent>.Ensure(dontDestroyOnLoad: false);

            
        }

        
    }
}
