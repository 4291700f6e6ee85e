/*
 * Sets the input model's IsInputRunning flag when grid input begins, which lets GridInputManager
 * turn swipes onto new cells into further selection downs.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class PlayerGridInputStartedCommand : ICommand
    {
        private readonly MatchPlayerInputModel model;

        public PlayerGridInputStartedCommand(MatchPlayerInputModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            model.IsInputRunning = true;
        }
    }
}
