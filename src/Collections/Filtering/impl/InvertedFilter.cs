using System;
using Collections.Filtering.api;

namespace Collections.Filtering.impl
{
    /// <summary>
    /// Instances of this class invert the acceptance decision made by another filter.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filter.</typeparam>
    public class InvertedFilter<T> : IFilter<T>
    {
        private readonly IFilter<T> source;

        /// <summary>
        /// Class constructor including the source filter whose results should be inverted.
        /// </summary>
        /// <param name="source">The filter to be inverted.</param>
        public InvertedFilter(IFilter<T> source)
        {
            // Checked once here so Accepts can call source without a null test.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            this.source = source;
        }

        /// <summary>
        /// see <see cref="IFilter{T}.Accepts"/>
        /// </summary>
        /// <remarks>
        /// If the filtered result of the source filter is true, this returns false, and vice-versa.
        /// </remarks>
        public bool Accepts(T data)
        {
            // Wrapping a NullFilter gives a filter that rejects everything; wrapping twice
            // restores the original decision.
            return !source.Accepts(data);
        }
    }
}
