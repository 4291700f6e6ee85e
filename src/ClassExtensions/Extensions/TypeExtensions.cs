using System;

namespace ClassExtensions.Extensions
{
    /// <summary>
    /// <see cref="Type"/> extensions.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Searches for the first attribute of the given type that is associated with the given type.
        /// </summary>
        /// <typeparam name="T">The Attribute type to find.</typeparam>
        /// <param name="type">The type search the attribute in.</param>
        /// <param name="inherit">Indicates whether the search should also include inherited attributes.</param>
        /// <param name="attribute">The attribute instance found.</param>
        /// <returns><c>True</c> if an attribute of the given type was found, <c>false</c> otherwise.</returns>
        public static bool TryGetAttribute<T>(this System.Type type, bool inherit, out T attribute) where T : Attribute
        {
            // With several matching attributes only the first element is returned; inherit decides
            // whether attributes declared on base types count.
            var attributes = type.GetCustomAttributes(typeof(T), inherit);

            if (attributes.Length > 0)
            {
                attribute = (T)attributes[0];
                return true;
            }

            // The out parameter must be assigned on every path, so it is set to null when nothing
            // was found.
            attribute = null;
            return false;
        }
    }
}
