using Assets._SuperSpellSaga.Scripts.Components.Common.Commands;
using Assets._SuperSpellSaga.Scripts.Components.Common.Components;
using Assets._SuperSpellSaga.Scripts.Components.Common.Models;
using Assets._SuperSpellSaga.Scripts.Components.Common.Services;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals.PhotonRequestSignals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Configs
{
    /// <summary>
    /// The same ConnectionModel instance is given to the DI binding and to every command, so all of
    /// them share the same state.
    /// </summary>
    public class PhotonCallbacksConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            var connectionModel = new ConnectionModel();
            binder.BindModel<IConnectionModel>(connectionModel);
            binder.BindService(new PhotonService());

            var signals = GlobalContext.Signals;
            // The commands run when their signal fires.
            binder.SignalBinder.BindCommand(signals.Get<ConnectToLobbySignal>(), new ConnectToLobbyCommand());
            binder.SignalBinder.BindCommand(signals.Get<JoinedLobbySignal>(), new JoinedLobbyCommand(connectionModel));
            binder.SignalBinder.BindCommand(signals.Get<LeftLobbySignal>(), new LeftLobbyCommand(connectionModel));
            binder.SignalBinder.BindCommand(signals.Get<JoinedRoomSignal>(), new JoinedRoomCommand(connectionModel));
            binder.SignalBinder.BindCommand(signals.Get<LeftRoomSignal>(), new LeftRoomCommand(connectionModel));
            
            
            
            // The callback component is created here and not kept across scene loads, so it has to
            // be ensured again after a scene change.
            ComponentSingleton<PhotonCallbackComponent>.Ensure(dontDestroyOnLoad: false);

            
        }

        
    }
}
