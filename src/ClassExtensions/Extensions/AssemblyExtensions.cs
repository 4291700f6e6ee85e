using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ClassExtensions.Extensions
{
    /// <summary>
    /// <see cref="Assembly"/> extensions
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Provides all types of a given assembly that are associated with a certain type of attributed.
        /// </summary>
        /// <typeparam name="T">The attribute type required.</typeparam>
        /// <param name="assembly">The assembly to search in.</param>
        /// <param name="inherit">Indicates whether to also search in inheriting assemblies.</param>
        /// <returns>An Enumerable of types that have the given attribute associated with it and the actual attribute as value.</returns>
        public static IEnumerable<KeyValuePair<Type, T>> GetTypesWithAttribute<T>(this Assembly assembly, bool inherit = true) where T : Attribute
        {
            // GetTypes can throw ReflectionTypeLoadException when some types in the assembly fail
            // to load, and the exception then leaves this method.
            var types = assembly.GetTypes();
            // Results are collected eagerly, so the whole assembly is scanned on the call and not
            // during enumeration.
            var result = new List<KeyValuePair<Type, T>>();

            foreach (var type in types)
            {
                if (type.TryGetAttribute(inherit, out T attribute))
                {
                    result.Add(new KeyValuePair<Type, T>(type, attribute));
                }
            }

            return result;
        }

        /// <summary>
        /// Provides all types of a given assembly that are compatible with a certain type.
        /// </summary>
        /// <typeparam name="T">The type of the base type to find derived types for.</typeparam>
        /// <param name="assembly">The assembly to find compatible types in.</param>
        /// <returns>An Enumerable of types that are compatible with the given type.</returns>
        public static IEnumerable<Type> GetTypesOfBaseType<T>(this Assembly assembly)
        {
            var type = typeof(T);
            Type[] types = assembly.GetTypes();
            var result = new List<Type>();

            foreach (var otherType in types)
            {
                // IsAssignableFrom is also true for T itself, so T appears in the result if this
                // assembly declares it, along with any abstract types and interfaces.
                if (type.IsAssignableFrom(otherType))
                {
                    result.Add(otherType);
                }
            }

            return result;
        }
    }
}
