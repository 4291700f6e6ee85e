using Collections.Filtering.api;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Instances of this class prevent a given item from being accepted, while all other items are 
    /// accepted.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filter's candidates.</typeparam>
    public class ExcludeFilter<T> : IFilter<T>
    {
        private readonly T excludedItem;

        /// <summary>
        /// Provides a class constructor including the excluded item.
        /// </summary>
        /// <param name="excludedItem">Item which is not accepted by this filter. Other items will be accepted.</param>
        public ExcludeFilter(T excludedItem)
        {
            this.excludedItem = excludedItem;
        }

        /// <summary>
        /// see <see cref="IFilter{T}.Accepts"/>
        /// </summary>
        /// <remarks>
        /// A filter instance accepts a given item, if this item is not the one given as constructor parameter
        /// and will not accept the constructor parameter item.
        /// </remarks>
        public bool Accepts(T data)
        {
            // Equals is called on the candidate, so data must not be null for reference types; for
            // ACard items, any card with the same Id counts as the excluded item.
            return !data.Equals(excludedItem);
        }
    }
}
