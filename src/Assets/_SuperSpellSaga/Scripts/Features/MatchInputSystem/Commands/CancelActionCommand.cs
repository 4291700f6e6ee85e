/*
 * Cancels an action by removing it from the action model. The pending list (actions not yet
 * communicated) is tried first, then the scheduled list. Cancel runs and a log line is written
 * only when one of the removals succeeds, so an action found in neither list is ignored. An action
 * removed from pending is not looked up in scheduled.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class CancelActionCommand : ICommand<IAction>
    {
        private readonly MatchActionModel model;

        public CancelActionCommand(MatchActionModel model)
        {
            this.model = model;
        }

        public void Execute(IAction actionVo)
        {
            var currentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;

            if (model.PendingActions.Remove(actionVo))
            {
                actionVo.Cancel();
                Debug.Log(string.Format("[Turn {0}] Canceled action '{1}' (Execution turn {2}) before it was communicated!", currentTurn, actionVo, actionVo.ExecutionTurn));
            }
            else if (model.ScheduledActions.Remove(actionVo))
            {
                actionVo.Cancel();
                Debug.Log(string.Format("[Turn {0}] Canceled action '{1}' (Execution turn {2})!", currentTurn, actionVo, actionVo.ExecutionTurn));
            }
        }
    }
}
