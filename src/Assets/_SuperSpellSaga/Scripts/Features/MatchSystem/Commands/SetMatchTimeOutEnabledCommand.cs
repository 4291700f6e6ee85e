/*
 * Writes the timeout flag to MatchStateModel without dispatching anything; code that reads
 * TimeOutEnabled sees the new value the next time it checks.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class SetMatchTimeOutEnabledCommand : ICommand<bool>
    {
        private readonly MatchStateModel model;

        public SetMatchTimeOutEnabledCommand(MatchStateModel model)
        {
            this.model = model;
        }

        public void Execute(bool timeOutEnabled)
        {
            model.TimeOutEnabled = timeOutEnabled;
        }
    }
}
