namespace ClassExtensions.Extensions
{
    /// <summary>
    /// Extensions for types of type <see cref="object"/>.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Ensures that an object instance is not null or constructs one, if so.
        /// </summary>
        /// <param name="obj">The instance to verify.</param>
        /// <typeparam name="T">The type of the instance.</typeparam>
        /// <returns>The same instance as the one given or a new default instance in case the given instance was null.</returns>
        public static T Ensure<T>(this T obj) where T : new()
        {
            // For value types the null check is never true, so the value comes back unchanged;
            // callers must assign the result, since obj itself is not replaced.
            return (obj == null) ? new T() : obj;
        }
    }
}
