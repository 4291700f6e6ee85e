/*
 * One-, two- and three-dimensional lookup tables built on ALookUpTable, where each higher
 * dimension holds tables of the next lower dimension, created through the CreateValue override.
 */
using Collections.Filtering.api;
using System;

namespace Collections.Filtering.impl
{
    public class LookUpTable1D<T, U> : ALookUpTable<T, U>
    {
        public LookUpTable1D(Func<U> valueCreatorDelegate)
        {
            this.ValueCreatorDelegate = valueCreatorDelegate;
        }

        public LookUpTable1D()
        {
        }

        public Func<U> ValueCreatorDelegate { get; set; }

        protected override U CreateValue()
        {
            // With no delegate set, a new value is default(U), which is null for reference types.
            return ValueCreatorDelegate != null ? ValueCreatorDelegate() : default(U);
        }
    }

    public class LookUpTable2D<T, U, V> : ALookUpTable<T, LookUpTable1D<U, V>>
    {
        public LookUpTable2D()
        {
        }

        protected override LookUpTable1D<U, V> CreateValue()
        {
            // Inner tables come from the parameterless constructor, so they have no creator
            // delegate and their own CreateValue gives default(V).
            return new LookUpTable1D<U, V>();
        }
    }

    public class LookUpTable3D<T, U, V, W> : ALookUpTable<T, LookUpTable2D<U, V, W>>
    {
        public LookUpTable3D()
        {
        }

        protected override LookUpTable2D<U, V, W> CreateValue()
        {
            return new LookUpTable2D<U, V, W>();
        }
    }
}
