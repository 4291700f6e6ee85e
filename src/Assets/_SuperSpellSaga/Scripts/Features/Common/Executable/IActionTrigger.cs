using UnityUtilities.Communication.Signals.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Executable
{
    /// <summary>
    /// Something that raises ActionEvents, such as a button being clicked.
    /// </summary>
    public interface IActionTrigger
    {
        ISignal<ActionEvent> OnActionEvent { get; }
    }
}
