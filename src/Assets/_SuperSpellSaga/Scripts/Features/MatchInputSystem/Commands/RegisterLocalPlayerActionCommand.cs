/*
 * Registers an action made by the local player. It must belong to the local player and target a
 * turn no earlier than the next lock-step turn from MatchTurnService. An accepted action is
 * visualized at once. If that succeeds, it joins the pending list and
 * LocalPlayerActionRegisteredSignal fires; otherwise the denial is only logged. Example: with next
 * lock-step turn 12, an action for turn 11 is warned about and dropped, while one for turn 12 is
 * handled.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class RegisterLocalPlayerActionCommand : ICommand<IAction>
    {
        private readonly MatchActionModel model;

        public RegisterLocalPlayerActionCommand(MatchActionModel model)
        {
            this.model = model;
        }

        public void Execute(IAction action)
        {
            int nextOpenTurn = GlobalContext.GetService<MatchTurnService>().GetNextLockStepTurn();

            // An action owned by another player only produces a warning and is neither visualized
            // nor stored.
            if (!action.Owner.IsLocalPlayer)
            {
                Debug.LogWarning(string.Format("Tried to register local player action by player '{0}'", action.Owner));
            }
            else if (action.ExecutionTurn < nextOpenTurn)
            {
                Debug.LogWarning(string.Format("Execution turn '{0}' of action '{1}' is not far enough in the future", action.ExecutionTurn, action));
                return;
            }
            else
            {
                if (action.Visualize())
                {
                    model.PendingActions.Add(action);
                    GlobalContext.GetSignal<LocalPlayerActionRegisteredSignal>().Dispatch(action);
                    GlobalContext.GetService<MatchLogger>().Log("<color=olive>[Register]</color> Action '{0}' for turn {1}", action, action.ExecutionTurn);
                }
                else
                {
                    GlobalContext.GetService<MatchLogger>().Log("<color=olive>[Register]</color> Denied registering of Action '{0}'", action);
                }

                // The chain id advances whenever the action finishes a chain, even when
                // visualization was denied and the action was not stored.
                if (action.FinishesActionChain)
                {
                    model.IncrementActionChainId(action.Owner);
                }
            }
        }
    }
}
