/*
 * Clears the input model's IsInputRunning flag when grid input ends; GridInputManager then stops
 * sending downs for cells reached by swiping.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class PlayerGridInputFinishedCommand : ICommand
    {
        private readonly MatchPlayerInputModel model;

        public PlayerGridInputFinishedCommand(MatchPlayerInputModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            model.IsInputRunning = false;
        }
    }
}
