/*
 * Moves all pending actions into the scheduled list in their existing order, then empties the
 * pending list. The count is read before Clear so the log reports how many moved, and nothing is
 * logged when there were none.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class SchedulePendingActionsCommand : ICommand
    {
        private readonly MatchActionModel model;

        public SchedulePendingActionsCommand(MatchActionModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            var numberOfPendingActions = model.PendingActions.Count;
            model.ScheduledActions.AddRange(model.PendingActions);

            model.PendingActions.Clear();
            if (numberOfPendingActions > 0)
            {
                GlobalContext.GetService<MatchLogger>().Log("<color=brown>[Schedule]</color> Scheduling {0} actions", numberOfPendingActions);    
            }
        }
    }
}
