/*
 * Turns a plain Action into an action step. Execute runs the action at once and returns null, so
 * there is nothing to wait for, and there is nothing pending to cancel.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class ImmediateActionStep : IActionStep
    {
        private readonly Action action;

        public ImmediateActionStep(Action action)
        {
            this.action = action;
        }

        public IEnumerator Execute()
        {
            action.Invoke();
            return null;
        }

        public void CancelExecution()
        {
        }
    }
}
