namespace Assets._SuperSpellSaga.Scripts.UISystem.View.api
{
    /// <summary>
    /// Marks the data handed to a dialog when it opens. Each dialog reads its own context type
    /// through ADialog.GetContext.
    /// </summary>
    public interface IDialogContext
    {
    }
}
