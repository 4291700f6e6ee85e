/*
 * Wires the online handshake flow of a PvP match. It ensures the Photon callback component exists,
 * takes the MatchRpcHandler singleton, and creates a single HandshakeModel that is both bound and
 * passed to every handshake command, so transmit, receive and validate all work on the same
 * per-turn entries. A handshake is transmitted when the match starts and again on each turn
 * update, and Photon player disconnects and connects are routed to the commands that attach and
 * detach bots.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Components.Common.Components;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Components;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Config
{
    public class PvPMatchPhotonConfig : IConfigEntry
    {
        public PvPMatchPhotonConfig()
        {
        }

        public void Bind(IBinder binder)
        {
			ComponentSingleton<PhotonCallbackComponent>.Ensure(false);
			var rpcHandler = ComponentSingleton<MatchRpcHandler>.Get();

            var model = new HandshakeModel();
            binder.BindModel(model);

            binder.BindService(new MatchHashService());
			binder.BindService(new MatchPhotonService());

            var signals = GlobalContext.Signals;
            binder.SignalBinder.BindCommand<TurnHandshakeVO>(signals.Get<TurnHandshakeReceivedSignal>(), new TurnHandshakeReceivedCommand(model));
            binder.SignalBinder.BindCommand<ObscuredInt>(signals.Get<ValidateHandshakeSignal>(), new ValidateHandshakeCommand(model));
            // The two TransmitTurnHandshakeCommand instances share the same handler and model, so
            // either trigger writes into the same turn entries.
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<MatchStartedSignal>(), new TransmitTurnHandshakeCommand(rpcHandler, model));
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<TurnUpdatedSignal>(), new TransmitTurnHandshakeCommand(rpcHandler, model));

            binder.SignalBinder.BindCommand<PhotonPlayer>(GlobalContext.GetSignal<PhotonPlayerDisconnectedSignal>(), new PlayerDisconnectedFromMatchCommand());
            binder.SignalBinder.BindCommand<PhotonPlayer>(GlobalContext.GetSignal<PhotonPlayerConnectedSignal>(), new PlayerReconnectedToMatchCommand());
        }
    }
}
