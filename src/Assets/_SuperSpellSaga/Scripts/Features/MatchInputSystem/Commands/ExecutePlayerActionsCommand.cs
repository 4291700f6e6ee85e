/*
 * Runs the scheduled actions whose execution turn equals the current match turn, in a
 * deterministic order. The matches are copied into a pooled list and taken out one at a time:
 * lowest CreationTick first, with ties between different owners going to the lower PlayerService
 * index. Per owner, the action model keeps a set of canceled chain ids. Actions in a canceled
 * chain are skipped, and a failed execution cancels the action and marks its chain, so the
 * following actions of that chain are skipped. An action that finishes its chain lifts the mark
 * and drops the owner's preview chain.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;

using Assets.GameToolBox.GameUtilities.Pooling.impl;

using ClassExtensions.Extensions;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class ExecutePlayerActionsCommand : ICommand
    {
        private readonly MatchActionModel actionModel;
        private readonly MatchPlayerInputModel inputModel;

        public ExecutePlayerActionsCommand(MatchActionModel actionModel, MatchPlayerInputModel inputModel)
        {
            this.actionModel = actionModel;
            this.inputModel = inputModel;
        }

        #region ICommand Members

        public void Execute()
        {
            global::CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            // The list comes from ListPool and is handed back with ListPool.Pool after the loop.
            List<IAction> executingActions = ListPool<IAction>.Get();

            executingActions.AddRange(actionModel.ScheduledActions.FindAll(scheduledAction => scheduledAction.ExecutionTurn == currentTurn));

            while (executingActions.Count > 0)
            {
                IAction nextAction = GetNextAction(executingActions);
                // The action leaves the schedule before it runs, whether it is then executed,
                // fails or is skipped, so it can never be picked up on a later pass.
                actionModel.ScheduledActions.Remove(nextAction);
                HashSet<global::CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>
                    actionChainIds = actionModel.CanceledActionChains.GetOrAdd(nextAction.Owner);

                if (!actionChainIds.Contains(nextAction.ActionChainId))
                {
                    // Only remote players' actions are visualized here; local actions were
                    // visualized when RegisterLocalPlayerActionCommand registered them.
                    if (!nextAction.Owner.IsLocalPlayer)
                    {
                        // for local player the visualization is performed when the action is registered.
                        nextAction.Visualize();
                    }

                    if (!ExecuteAction(nextAction))
                    {
                        GlobalContext.GetService<MatchLogger>().Log("Failed to execute action '{0}'", nextAction);
                        // Marking the chain id makes every later action of this chain hit the skip
                        // branch until the action that finishes the chain clears the mark. The
                        // owner's chain id in the model is advanced as well.
                        actionChainIds.Add(nextAction.ActionChainId);
                        actionModel.IncrementActionChainId(nextAction.Owner);

                        nextAction.Cancel();
                    }
                }
                else
                {
                    GlobalContext.GetService<MatchLogger>().Log("Skip action '{0}' because the action chain was canceled", nextAction);
                }


                // This runs whether the action executed, failed or was skipped, so a canceled
                // chain's mark is always lifted once its finishing action is processed. The
                // preview chain is removed by its int id.
                if (nextAction.FinishesActionChain)
                {
                    actionChainIds.Remove(nextAction.ActionChainId);
                    inputModel.InputStates[nextAction.Owner].PreviewSpellChains.Remove((int) nextAction.ActionChainId);
                }
            }
            ListPool<IAction>.Pool(executingActions);
        }

        #endregion

        /// <summary>
        /// Linear scan for the earliest action, removing it from the list. Example: A (tick 5,
        /// owner index 1), B (tick 3, index 0), C (tick 3, index 1): A is the start, B wins on the
        /// lower tick, and C ties with B but index 1 is not lower, so B is returned. Equal ticks
        /// with the same owner keep the one earlier in the list.
        /// </summary>
        private IAction GetNextAction(List<IAction> actionList)
        {
            IAction nextAction = actionList[0];

            for (int i = 1; i < actionList.Count; i++)
            {
                IAction currentAction = actionList[i];
                if (currentAction.CreationTick < nextAction.CreationTick)
                {
                    nextAction = currentAction;
                }
                else if (currentAction.CreationTick == nextAction.CreationTick &&currentAction.Owner != nextAction.Owner)
                {
                    var playerService = GlobalContext.GetService<PlayerService>();
                    
                    if (playerService.GetPlayerIndex(currentAction.Owner) < playerService.GetPlayerIndex(nextAction.Owner))
                    {
                        nextAction = currentAction;
                    }
                }
            }

            actionList.Remove(nextAction);

            return nextAction;
        }

        /// <summary>
        /// Logs the attempt, then returns the action's own Execute result; false makes the caller
        /// cancel the chain.
        /// </summary>
        private bool ExecuteAction(IAction action)
        {
            GlobalContext.GetService<MatchLogger>().Log(
                string.Format("<color=orange>[Execute]</color> Executing action '{0}'", action));

            return action.Execute();
        }
    }
}
