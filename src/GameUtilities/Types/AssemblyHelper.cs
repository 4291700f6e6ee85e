using System;
using System.Collections.Generic;
using System.Reflection;
using ClassExtensions.Extensions;

namespace GameUtilities.Types
{
    /// <summary>
    /// Static class that provides utility methods related to the <see cref="Assembly"/> as well as <see cref="AppDomain"/> class.
    /// These methods allow to iterate over the <see cref="Assembly"/> as well as find specialized subtypes of a base type.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// Searches all <see cref="Assembly"/>s in the current <see cref="AppDomain"/> and returns all types that derive from the
        /// generic type parameter.
        /// This allows us to find specialized subtypes of any given type that is used as base type for our current architecture.
        /// </summary>
        /// <typeparam name="T">The base type that the return values derive from</typeparam>
        /// <param name="checkPredicate">A check predicate that is used to filter the returned types before returning the collection</param>
        /// <returns>A collection of all <see cref="Type"/>s that derive from the <see cref="Type"/> defined with the generic type paramater <typeparamref name="T"/></returns>
        public static IEnumerable<Type> GetTypesOfBaseType<T>(Func<Type, bool> checkPredicate)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            List<Type> foundTypes = new List<Type>();
            // Assemblies whose types cannot be read are skipped silently rather than failing the
            // whole search.
            foreach (Assembly assembly in assemblies)
            {
                try
                {
                    IEnumerable<Type> typesPerAssembly = assembly.GetTypesOfBaseType<T>();
                    foreach (Type type in typesPerAssembly)
                    {
                        if (checkPredicate(type))
                        {
                            foundTypes.Add(type);
                        }
                    }
                }
                catch
                {
                    //Assembly could not be loaded for whatever reason. Do nothing
                }
            }

            // Sorted by simple name, ordinal to the current culture, so results are stable across
            // load order; equal names from different namespaces may come in any order.
            foundTypes.Sort((typeA, typeB) => typeA.Name.CompareTo(typeB.Name));

            return foundTypes;
        }

        /// <inheritdoc cref="GetTypesOfBaseType{T}(System.Func{System.Type,bool})"/>
        public static IEnumerable<Type> GetTypesOfBaseType<T>()
        {
            // A predicate accepting everything returns all derived types.
            return GetTypesOfBaseType<T>(_ => true);
        }
    }
}
