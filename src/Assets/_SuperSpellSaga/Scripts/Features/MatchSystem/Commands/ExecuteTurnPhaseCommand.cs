/*
 * Runs every action that TurnPhaseModel holds for the given phase, in the order the model returns
 * them.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class ExecuteTurnPhaseCommand : ICommand<ETurnPhases>
    {
        private readonly TurnPhaseModel model;

        public ExecuteTurnPhaseCommand(TurnPhaseModel model)
        {
            this.model = model;
        }

        public void Execute(ETurnPhases phase)
        {
            // An exception thrown by one action ends the loop, so the later actions of that phase
            // do not run.
            foreach (var action in model.GetActionsOfPhase(phase)) action.Invoke();
        }
    }
}
