/*
 * Processes a handshake sent by another client. It records the sender's reported turn, arrival
 * time and game-state hash on the matching player, schedules every action the handshake carries,
 * files the handshake under its turn in HandshakeModel, and dispatches ValidateHandshakeSignal for
 * that turn. The config passes this same model instance to ValidateHandshakeCommand, so the
 * handshakes stored here are what it compares. A handshake with an unknown player id is logged as
 * an error and dropped, with no actions scheduled.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands
{
    public class TurnHandshakeReceivedCommand : ICommand<TurnHandshakeVO>
    {
        private readonly HandshakeModel model;

        public TurnHandshakeReceivedCommand(HandshakeModel model)
        {
            this.model = model;
        }

        public void Execute(TurnHandshakeVO handshake)
        {
            var player = GlobalContext.GetModel<IPlayerModel>().GetPlayer(handshake.PlayerId);
            if (player != null)
            {
                player.ReportedTurn = handshake.Turn;
                player.ReportedTurnTime = UnityEngine.Time.time;
                // Hashes accumulate per player across turns; this list is only ever appended to
                // here.
                player.ReportedGameHashes.Add(handshake.GameStateHash);

                if (handshake.Actions.Count > 0)
                {
                    GlobalContext.GetService<MatchLogger>().Log("<color=purple>[Receive]</color>Received handshake for turn '{0}' with {1} actions of player '{2}'", handshake.Turn, handshake.Actions.Count, player.PlayerProfile.PlayerName);
                }

                foreach (var action in handshake.Actions)
                {
                    GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch(action);
                }

                var modelEntry = model.GetEntry(handshake.Turn);
                modelEntry.OtherHandshakes.Add(handshake);

                GlobalContext.GetSignal<ValidateHandshakeSignal>().Dispatch(handshake.Turn);
            }
            else
            {
                UnityEngine.Debug.LogError("[TurnHandshakeReceivedCommand] Unknown player broadcasted turn!");
            }
        }
    }
}
