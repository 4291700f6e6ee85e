/*
 * Lazily yields, in their original order, the items of a collection that a given filter accepts.
 */
using System.Collections.Generic;
using Collections.Filtering.api;

namespace Collections.Filtering.Extensions
{
    public static class IFilterExtensions
    {
        /// <summary>
        /// Runs as an iterator, so nothing is filtered until the result is enumerated, and every
        /// new enumeration calls Accepts again for each item.
        /// </summary>
        public static IEnumerable<T> FilterCollection<T>(this IFilter<T> filter, IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                if (filter.Accepts(item))
                {
                    yield return item;
                }
            }
        }
    }
}
