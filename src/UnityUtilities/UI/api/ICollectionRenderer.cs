using System.Collections.Generic;

namespace UnityUtilities.UI.api
{
    /// <summary>
    /// A view that shows every item of a collection.
    /// </summary>
    public interface ICollectionRenderer<T>
    {
        void SetCollection(IEnumerable<T> collection);
    }
}
