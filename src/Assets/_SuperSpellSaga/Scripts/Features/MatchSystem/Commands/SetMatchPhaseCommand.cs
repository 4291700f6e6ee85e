/*
 * Changes the match phase on MatchStateModel and dispatches MatchStateUpdatedSignal with the new
 * phase.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class SetMatchPhaseCommand : ICommand<EMatchPhases>
    {
        private readonly MatchStateModel model;

        public SetMatchPhaseCommand(MatchStateModel model)
        {
            this.model = model;
        }

        public void Execute(EMatchPhases phase)
        {
            // Setting the phase the model already has is a no-op: there is no write and no signal,
            // so listeners only hear real transitions.
            if (phase != model.MatchPhase)
            {
                model.MatchPhase = phase;

                // The model is updated before the dispatch, so listeners that read MatchPhase see
                // the new value.
                GlobalContext.GetSignal<MatchStateUpdatedSignal>().Dispatch(phase);
            }
        }
    }
}
