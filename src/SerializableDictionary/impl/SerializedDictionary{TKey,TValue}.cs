/*
 * Every member forwards to one private Dictionary, so the generic IDictionary API and the
 * non-generic IDictionary the base class obtains through GetDictionary read and change the same
 * storage. KeyType, ValueType and GetSerializedKeys tell the base class the type arguments and the
 * keys without it being generic. The class is abstract, so using it takes a subclass.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SerializableDictionary.impl
{
    /// <summary>
    /// A serializable dictionary with keys of the type <typeparamref name="TKey"/> and values of the
    /// type <typeparamref name="TValue"/>, backed by a <see cref="Dictionary{TKey, TValue}"/>.
    /// </summary>
    [Serializable]
    public abstract class SerializedDictionary<TKey, TValue> : SerializedDictionary, IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Readonly and made with the object, so Keys, Values, GetSerializedKeys and GetDictionary
        /// always hand out views of this one instance, and those views change as it changes.
        /// </summary>
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        public override Type KeyType
        {
            get { return typeof(TKey); }
        }

        public override Type ValueType
        {
            get { return typeof(TValue); }
        }

        protected override IDictionary GetDictionary()
        {
            return dictionary;
        }

        public override IEnumerable GetSerializedKeys()
        {
            return dictionary.Keys;
        }

        #region IDictionary<TKey, TValue>

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key, while the setter adds or
        /// overwrites without throwing.
        /// </summary>
        public TValue this[TKey key]
        {
            get { return dictionary[key]; }
            set { dictionary[key] = value; }
        }

        public ICollection<TKey> Keys
        {
            get { return dictionary.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return dictionary.Values; }
        }

        public int Count
        {
            get { return dictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Unlike the indexer's setter, Add throws ArgumentException when the key is already
        /// present.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            dictionary.Add(key, value);
        }

        public bool ContainsKey(TKey key)
        {
            return dictionary.ContainsKey(key);
        }

        public bool Remove(TKey key)
        {
            return dictionary.Remove(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return dictionary.TryGetValue(key, out value);
        }

        public void Clear()
        {
            dictionary.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return dictionary.GetEnumerator();
        }

        /// <summary>
        /// The pair-based members are explicit and go through Dictionary's own ICollection
        /// implementation, whose Contains and Remove match the value as well as the key, using the
        /// default equality comparer for TValue.
        /// </summary>
        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Add(item);
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Contains(item);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Remove(item);
        }

        #endregion
    }
}
