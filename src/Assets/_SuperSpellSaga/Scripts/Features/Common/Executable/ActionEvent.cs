/*
 * Holds the type of one action event, settable after construction.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Common.Executable
{
    public class ActionEvent
    {
        public EActionEvent ActionType { get; set; }
    }
}
