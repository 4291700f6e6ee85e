using System.Collections;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.api
{
    /// <summary>
    /// An action that a grid entry's visual runs in answer to an entry event.
    /// </summary>
    public interface IEntryAction
    {
        /// <summary>
        /// Runs the action; null means it has finished already.
        /// </summary>
        IEnumerator Execute();

        void CancelExecution();
    }
}
