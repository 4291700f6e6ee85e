namespace Collections.Filtering.api
{
    /// <summary>
    /// Decides whether an item is accepted.
    /// </summary>
    /// <typeparam name="T">The generic data type of the filtered items.</typeparam>
    public interface IFilter<T>
    {
        /// <summary>
        /// Returns true if <paramref name="data"/> is accepted, false otherwise.
        /// </summary>
        bool Accepts(T data);
    }
}
