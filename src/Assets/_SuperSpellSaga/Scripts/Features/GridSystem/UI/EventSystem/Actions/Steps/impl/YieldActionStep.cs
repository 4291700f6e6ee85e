/*
 * Adapts a single Unity YieldInstruction, such as WaitForSeconds, into an action step.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class YieldActionStep : IActionStep
    {
        private readonly YieldInstruction yieldInstruction;

        public YieldActionStep(YieldInstruction yieldInstruction)
        {
            this.yieldInstruction = yieldInstruction;
        }

        public IEnumerator Execute()
        {
            // The instruction is yielded once; if it is null, Unity resumes on the next frame.
            yield return yieldInstruction;
        }

        /// <summary>
        /// The step holds no subscriptions, so cancelling needs no cleanup.
        /// </summary>
        public void CancelExecution()
        {
        }
    }
}
