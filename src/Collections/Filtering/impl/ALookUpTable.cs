namespace Collections.Filtering.impl
{
    /// <summary>
    /// Base of the look-up tables, which create the value for a key themselves.
    /// </summary>
    /// <typeparam name="T">The key type.</typeparam>
    /// <typeparam name="U">The value type.</typeparam>
    public abstract class ALookUpTable<T, U>
    {
        /// <summary>
        /// Creates the value for a new key.
        /// </summary>
        protected abstract U CreateValue();
    }
}
