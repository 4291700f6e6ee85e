using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.api
{
    /// <summary>
    /// Makes the renderer of one list element and takes it back when the element leaves the list.
    /// </summary>
    public interface IListCellFactory<T>
    {
        ListCellRenderer<T> CreateRenderer(ListController<T> controller, T data);

        void ReleaseRenderer(ListCellRenderer<T> renderer);
    }
}
