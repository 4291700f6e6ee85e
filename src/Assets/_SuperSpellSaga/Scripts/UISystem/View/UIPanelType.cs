namespace Assets._SuperSpellSaga.Scripts.UISystem.View
{
    /// <summary>
    /// Kind of a UI panel. The match panels name it in a using alias; no value is read yet.
    /// </summary>
    public enum UIPanelType
    {
    }
}
