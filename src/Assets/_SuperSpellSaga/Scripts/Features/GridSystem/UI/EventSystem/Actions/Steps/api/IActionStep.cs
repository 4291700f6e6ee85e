using System.Collections;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api
{
    /// <summary>
    /// One step of an entry action, run as a coroutine.
    /// </summary>
    public interface IActionStep
    {
        /// <summary>
        /// Runs the step; null means the step has finished already.
        /// </summary>
        IEnumerator Execute();

        /// <summary>
        /// Stops the step and releases what it holds.
        /// </summary>
        void CancelExecution();
    }
}
