namespace Assets._SuperSpellSaga.Scripts.UISystem.View.api
{
    /// <summary>
    /// Implemented by components under a dialog that want to know when the dialog is shown or
    /// hidden.
    /// </summary>
    public interface IDialogEventListener
    {
        void OnDialogBecomesVisible();

        void OnDialogBecomesInvisible();
    }
}
