using Collections.Filtering.api;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Instances of this class represent filters that accept every single item applied with.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filtered items.</typeparam>
    /// <remarks>This class can be used for initializations or as a base filter for extension.</remarks>
    public class NullFilter<T> : IFilter<T>
    {
        /// <summary>
        /// see <see cref="IFilter{T}.Accepts"/>
        /// </summary>
        /// <remarks>
        /// This method always returns true and therefore accepts every item.
        /// </remarks>
        public bool Accepts(T data)
        {
            // Ignores data and holds no state, so one instance can serve every caller;
            // FilteredCollection uses it in place of a null filter.
            return true;
        }
    }
}
