namespace UnityUtilities.UI.api
{
    /// <summary>
    /// A view that shows one item.
    /// </summary>
    public interface IRenderer<T>
    {
        void SetData(T data);
    }
}
