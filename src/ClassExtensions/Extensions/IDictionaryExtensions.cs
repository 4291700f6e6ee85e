using System;
using System.Collections.Generic;

namespace ClassExtensions.Extensions
{
    /// <summary>
    /// <see cref="System.Collections.IDictionary"/> extensions.
    /// </summary>
    public static class IDictionaryExtensions
    {
        /// <summary>
        /// Gets the value of a certain key or creates a new instance for it.
        /// This extensions methods assumes that the generic TValue type 
        /// has a default constructor (C#).
        /// </summary>
        /// <typeparam name="TKey">The generic key type.</typeparam>
        /// <typeparam name="TValue">The generic value type.</typeparam>
        /// <param name="dict">The dictionary to look up values for key or to add them to.</param>
        /// <param name="key">The key to look up.</param>
        /// <returns>The value assigned to the given key or a new instance.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) where TValue : new()
        {
            if (!dict.TryGetValue(key, out TValue result))
            {
                // The new instance is stored, so later calls for the same key return this same
                // object.
                result = new TValue();
                dict.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Adds multiple default values to the dictionary.
        /// This extensions methods assumes that the generic TValue type 
        /// has a default constructor (C#).
        /// </summary>
        /// <typeparam name="TKey">The generic key type.</typeparam>
        /// <typeparam name="TValue">The generic value type.</typeparam>
        /// <param name="dict">The dictionary to add to.</param>
        /// <param name="keys">The keys to add.</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dict, IEnumerable<TKey> keys) where TValue : new()
        {
            // The lambda runs once per key, so every key gets its own instance and not one shared
            // value.
            dict.AddRange(keys, key => new TValue());
        }

        /// <summary>
        /// Adds multiple default values to the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The generic key type.</typeparam>
        /// <typeparam name="TValue">The generic value type.</typeparam>
        /// <param name="dict">The dictionary to add to.</param>
        /// <param name="keys">The keys to add.</param>
        /// <param name="instantiationDelegate">A method to create the default instance for each key.</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dict, IEnumerable<TKey> keys, Func<TKey, TValue> instantiationDelegate)
        {
            foreach (var key in keys)
            {
                // The indexer overwrites existing keys and repeated keys in the input, where Add
                // would throw.
                dict[key] = instantiationDelegate.Invoke(key);
            }
        }

        /// <summary>
        /// Looks up the value of the given key. If the key is not found, the 
        /// default value will be returned.
        /// </summary>
        /// <typeparam name="TKey">The generic key type.</typeparam>
        /// <typeparam name="TValue">The generic value type.</typeparam>
        /// <param name="dict">The dictionary to search key and value in.</param>
        /// <param name="key">The key to look up.</param>
        /// <param name="defaultValue">The value to return in case the key was not found.</param>
        /// <returns>The value assigned to the key or the given default value.</returns>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
        {
            if (!dict.TryGetValue(key, out TValue result))
            {
                // A missing key is not added to the dictionary.
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Adds a value to a list of values assigned to a key and creates 
        /// the list, if it does not exist yet.
        /// </summary>
        /// <typeparam name="TKey">The generic key type.</typeparam>
        /// <typeparam name="TValue">The generic list item type.</typeparam>
        /// <param name="dict">The dictionary to add in.</param>
        /// <param name="key">The key to look up or create a list for.</param>
        /// <param name="value">The value to add to the listed.</param>
        public static void AddToListValue<TKey, TValue>(this IDictionary<TKey, List<TValue>> dict, TKey key, TValue value) 
        {
            if (!dict.TryGetValue(key, out List<TValue> list))
            {
                // The list is stored before the value is added, so the first value for a key lands
                // in the stored list.
                list = new List<TValue>();
                dict.Add(key, list);
            }

            list.Add(value);
        }

        /// <summary>
        /// Returns the assigned value for a given key and removes the key and it's
        /// assigned value from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The generic key type.</typeparam>
        /// <typeparam name="TValue">The generic value type.</typeparam>
        /// <param name="dict">The dictionary to search in.</param>
        /// <param name="key">The key to search for.</param>
        /// <returns>The value assigned to the key.</returns>
        public static TValue Pop<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
        {
            // A missing key returns default(TValue), which cannot be told apart from a stored
            // default value such as null or 0.
            if (!dict.TryGetValue(key, out TValue value))
            {
                return default(TValue);
            }

            // Removal happens only after the value has been read.
            dict.Remove(key);
            return value;
        }
    }
}
