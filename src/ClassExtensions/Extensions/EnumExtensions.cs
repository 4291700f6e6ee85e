using System;

namespace ClassExtensions.Extensions
{
    /// <summary>
    /// <see cref="Enum"/> extensions
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Provides the <see cref="Attribute"/> of the given type that is associated with a given enum value.
        /// </summary>
        /// <typeparam name="T">The attribute type to search for.</typeparam>
        /// <param name="value">The value which also indicates the enum type to search the attribute in.</param>
        /// <param name="inherit">Indicates whether to also search in the base enums.</param>
        /// <returns>The attribute instance of the given type associated with the given value or none if nothing was found.</returns>
        public static T GetAttribute<T>(this Enum value, bool inherit = true) where T : Attribute
        {
            var type = value.GetType();
            // The value must be a single named member; a combined flags value or an undefined
            // number gives a name with no matching member, and indexing the empty array throws.
            var info = type.GetMember(value.ToString())[0];
            var attributes = info.GetCustomAttributes(typeof(T), inherit);

            if (attributes.Length > 0)
            {
                return (T)attributes[0];
            }

            return null;
        }
    }
}
