using System.Collections;
using System.Collections.Generic;
using Collections.Filtering.api;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Instances of this class accept data which gets accepted by <b>ALL</b> filters assigned to a certain instance.
    /// The filters to use all conditions with must be given as constructor parameter or added to the instances.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filter.</typeparam>
    public class CompositeFilter<T> : IFilter<T>, IList<IFilter<T>>
    {
        /// <summary>
        /// All filters that are used by this class.
        /// </summary>
        protected readonly List<IFilter<T>> filters;

        /// <summary>
        /// Provides an empty class constructor. The constructor initializes an empty list of filters.
        /// </summary>
        public CompositeFilter()
        {
            // The list is protected so subclasses such as OrFilter can evaluate the same filters
            // with a different rule.
            this.filters = new List<IFilter<T>>();
        }

        /// <summary>
        /// Provides a class constructor parameterized with a list of filters that should initially be used.
        /// </summary>
        /// <param name="filters">The filters to be used.</param>
        public CompositeFilter(IEnumerable<IFilter<T>> filters) : this()
        {
            // Chained to this() so the list exists before AddRange; a null sequence throws
            // ArgumentNullException.
            this.filters.AddRange(filters);
        }
        
        /// <summary>
        /// see <see cref="ICollection{T}.Count"/>
        /// </summary>
        public int Count => this.filters.Count;

        /// <summary>
        /// see <see cref="ICollection{T}.IsReadOnly"/>
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// see <see cref="ICollection{T}.Add"/>
        /// </summary>
        /// <param name="filter">The filter to add.</param>
        public void Add(IFilter<T> filter)
        {
            // Null filters are not rejected here but make Accepts throw once reached.
            this.filters.Add(filter);
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Remove"/>
        /// </summary>
        /// <param name="filter">The filter to remove.</param>
        public bool Remove(IFilter<T> filter)
        {
            return this.filters.Remove(filter);
        }

        /// <summary>
        /// see <see cref="IFilter{T}.Accepts"/>
        /// </summary>
        /// <remarks>
        /// Usually the default implementation should be used for acceptance. It simply forwards
        /// the acceptance evaluation to all of its associated filters and returns the conjunction
        /// of the obtained acceptance results.
        /// </remarks>
        public virtual bool Accepts(T data)
        {
            // Filters run in list order and evaluation stops at the first rejecting one, so later
            // filters are not called and cheap filters placed first save work. The list must not
            // change during this loop, as List enumeration then throws InvalidOperationException.
            foreach (var filter in this.filters)
            {
                if (!filter.Accepts(data))
                {
                    return false;
                }
            }

            // With no filters the conjunction is empty and every item is accepted. Example: with
            // filters A and B where A rejects x, the result is false and B is never asked.
            return true;
        }

        /// <summary>
        /// see <see cref="IList{T}.IndexOf"/>
        /// </summary>
        /// <param name="item">The filter to search for.</param>
        /// <returns>The index of the filter or -1 if it is not contained.</returns>
        public int IndexOf(IFilter<T> item)
        {
            return filters.IndexOf(item);
        }

        /// <summary>
        /// see <see cref="IList{T}.Insert"/>
        /// </summary>
        /// <param name="index">The index to insert at.</param>
        /// <param name="item">The filter to insert.</param>
        public void Insert(int index, IFilter<T> item)
        {
            // Position affects evaluation order and which filters get called before a rejection.
            filters.Insert(index, item);
        }

        /// <summary>
        /// see <see cref="IList{T}.RemoveAt"/>
        /// </summary>
        /// <param name="index">The index of the filter to remove.</param>
        public void RemoveAt(int index)
        {
            filters.RemoveAt(index);
        }

        /// <summary>
        /// see <see cref="IList{T}.this"/>
        /// </summary>
        /// <param name="index">The index of the filter.</param>
        /// <returns>The filter at the given index.</returns>
        public IFilter<T> this[int index]
        {
            get { return filters[index]; }
            // Setting a null filter here has the same effect as adding one.
            set { filters[index] = value; }
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Clear"/>
        /// </summary>
        public void Clear()
        {
            this.filters.Clear();
        }

        /// <summary>
        /// see <see cref="ICollection{T}.Contains"/>
        /// </summary>
        /// <param name="item">The filter to search for.</param>
        /// <returns>True if the filter is contained, false otherwise.</returns>
        public bool Contains(IFilter<T> item)
        {
            return this.filters.Contains(item);
        }

        /// <summary>
        /// see <see cref="ICollection{T}.CopyTo"/>
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="arrayIndex">The index to start copying at.</param>
        public void CopyTo(IFilter<T>[] array, int arrayIndex)
        {
            this.filters.CopyTo(array, arrayIndex);
        }

        public IEnumerator<IFilter<T>> GetEnumerator()
        {
            return this.filters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
