namespace Assets._SuperSpellSaga.Scripts.Features.Common.Executable
{
    /// <summary>
    /// Kinds of action that an ActionEvent reports.
    /// </summary>
    public enum EActionEvent
    {
        ButtonClicked
    }
}
