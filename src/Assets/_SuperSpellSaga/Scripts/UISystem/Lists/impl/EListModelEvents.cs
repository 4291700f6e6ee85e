namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl
{
    /// <summary>
    /// What happened to the element that a ListModelEvent names.
    /// </summary>
    public enum EListModelEvents
    {
        ElementAdded,
        ElementRemoved,
        ElementModified
    }
}
