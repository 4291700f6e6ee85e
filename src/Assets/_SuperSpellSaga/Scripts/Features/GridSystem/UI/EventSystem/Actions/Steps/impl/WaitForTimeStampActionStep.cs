/*
 * Action step that waits, one frame at a time, until Unity's Time.time reaches an absolute
 * timestamp.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class WaitForTimeStampActionStep : IActionStep
    {
        private readonly float targetTime;

        public WaitForTimeStampActionStep(float targetTime)
        {
            this.targetTime = targetTime;
        }

        public IEnumerator Execute()
        {
            // A timestamp already in the past ends the step without yielding. Example: with a
            // target of 12.5 at Time.time 12.3, the step keeps waiting frames until the clock
            // reaches 12.5.
            while (targetTime > Time.time)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Nothing is subscribed or allocated, so there is nothing to undo.
        /// </summary>
        public void CancelExecution()
        {
        }
    }
}
