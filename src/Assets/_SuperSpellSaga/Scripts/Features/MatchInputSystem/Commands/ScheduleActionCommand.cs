/*
 * Puts an action straight into the scheduled list, bypassing the pending stage, provided its
 * execution turn is strictly after the current turn. For example, at current turn 7 an action for
 * turn 7 is rejected with a warning, while one for turn 8 is scheduled.
 * ExecutePlayerActionsCommand runs it once that turn is current.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class ScheduleActionCommand : ICommand<IAction>
    {
        private readonly MatchActionModel model;

        public ScheduleActionCommand(MatchActionModel model)
        {
            this.model = model;
        }

        public void Execute(IAction action)
        {
            var currentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            if (action.ExecutionTurn <= currentTurn)
            {
                Debug.LogWarning(string.Format("Execution turn '{0}' of action '{1}' is in the past!", action.ExecutionTurn, action));
                return;
            }

            model.ScheduledActions.Add(action);
            GlobalContext.GetService<MatchLogger>().Log("<color=olive>[Forced Schedule]</color> Action '{0}' for turn {1}", action, action.ExecutionTurn);
        }
    }
}
