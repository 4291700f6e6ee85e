using System.Collections.Generic;
using Collections.Filtering.api;
using GameUtilities.Common.impl;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Instances of this class wrap collections of a certain type in a way, that new items will not 
    /// be added to this collection in case they do not pass a given filter process assigned to this class.
    /// </summary>
    /// <typeparam name="T">The generic item type.</typeparam>
    public class FilteredCollection<T> : ACollectionDecorator<T>
    {
        /// <summary>
        /// Never null after construction, because the Filter setter replaces null.
        /// </summary>
        private IFilter<T> filter;

        /// <summary>
        /// Provides a class constructor including a source collection and the filter to determine which items can be added to the source and which cannot.
        /// </summary>
        /// <param name="source">The collection to filter in this class.</param>
        /// <param name="filter">The filter. If null, all possible items will be added.</param>
        public FilteredCollection(ICollection<T> source, IFilter<T> filter = null) : base(source)
        {
            this.Filter = filter;
        }

        /// <summary>
        /// Gets or sets the filter of this class. If a new filter id set, the collection will not be cleared.
        /// </summary>
        public IFilter<T> Filter
        {
            get => this.filter;
            // Replacing null with an accept-all filter lets Add call Accepts without a null check.
            // Items already stored are not rechecked against a new filter.
            set => this.filter = (value != null) ? value : SingleInstance<NullFilter<T>>.Get();
        }


        /// <summary>
        /// See <see cref="ICollection{T}.Add(T)"/>
        /// <remarks>
        /// New items will be forwarded only if they pass the filter process.
        /// </remarks>
        /// </summary>
        public override void Add(T item)
        {
            // Rejected items are dropped silently, with no exception. Contains, Remove and items
            // added directly to the source are not filtered.
            if (Filter.Accepts(item))
            {
                base.Add(item);
            }
        }
    }
}
