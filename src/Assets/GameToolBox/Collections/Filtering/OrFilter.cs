using Collections.Filtering.api;
using Collections.Filtering.impl;

namespace Assets.GameToolBox.Collections.Filtering
{
    /// <summary>
    /// Instances of this class combine several filters into one, whose identity result is the disjunction of the results of the given filters.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filter.</typeparam>
    /// <remarks>
    /// If at least one assigned filter returns true on an acceptance decision, the OrFilter returns true as well, false otherwise.
    /// </remarks>
    public class OrFilter<T> : CompositeFilter<T>
    {
        /// <summary>
        /// see <see cref="IFilter{T}.Accepts"/>
        /// </summary>
        /// <remarks>
        /// If at least one assigned filter returns true on an acceptance decision, the OrFilter returns true as well, false otherwise.
        /// </remarks>
        public override bool Accepts(T data)
        {
            // Stops at the first accepting filter, so later filters are not called.
            foreach (var filter in this.filters)
            {
                if (filter.Accepts(data))
                {
                    return true;
                }
            }

            // With no filters nothing is accepted, the opposite of CompositeFilter, whose empty
            // list accepts everything.
            return false;
        }
    }
}
