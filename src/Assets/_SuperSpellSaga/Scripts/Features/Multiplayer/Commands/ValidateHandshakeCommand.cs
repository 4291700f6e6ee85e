/*
 * Compares the local handshake for a turn against every received handshake for that turn. It does
 * nothing until both the local handshake and at least one other exist. On any hash difference it
 * dispatches HandshakeHashMismatchOccuredSignal and keeps the entry; when all hashes match, it
 * deletes the turn's entry.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands
{
    public class ValidateHandshakeCommand : ICommand<ObscuredInt>
    {
        private readonly HandshakeModel model;

        public ValidateHandshakeCommand(HandshakeModel model)
        {
            this.model = model;
        }

        public void Execute(ObscuredInt turn)
        {
            // GetEntry creates an empty entry when none exists, so validating a turn that has not
            // been seen leaves an entry behind.
            var entry = model.GetEntry(turn);
            if (entry.LocalHandshake == null || entry.OtherHandshakes.Count == 0)
            {
                return;
            }

            var hashMismatch = false;
            foreach (var handshake in entry.OtherHandshakes)
            {
                if (handshake.GameStateHash != entry.LocalHandshake.GameStateHash)
                {
                    hashMismatch = true;
                    break;
                }
            }
            if (hashMismatch)
            {
                GlobalContext.GetSignal<HandshakeHashMismatchOccuredSignal>().Dispatch(entry.Turn);
            }
            else
            {
                model.DeleteEntry(turn);
            }
        }
    }
}
