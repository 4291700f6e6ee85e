/*
 * Abstract base that implements the non-generic IDictionary, ICollection and IEnumerable contracts
 * by forwarding each member to the dictionary returned from GetDictionary. Subclasses supply that
 * dictionary, the key and value types, and the serialized keys. All forwarded members are explicit
 * interface implementations, so they are reached only through an interface-typed reference.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using SerializableDictionary.api;

namespace SerializableDictionary.impl
{
    [Serializable]
    public abstract class SerializedDictionary : ITypedDictionary, IDictionary, IEnumerable, ICollection
    {
        /// <summary>
        /// Publishes the two entry names as compile-time constants.
        /// </summary>
        public static class SerializationInfo
        {
            public const string Keys = "keys";
            public const string Values = "values";
        }

        public abstract Type KeyType { get; }

        public abstract Type ValueType { get; }

        /// <summary>
        /// Called anew by every forwarded member, with no caching here, so each call acts on
        /// whatever dictionary the subclass returns at that moment.
        /// </summary>
        protected abstract IDictionary GetDictionary();

        public abstract IEnumerable GetSerializedKeys();

        #region IDictionary

        /// <summary>
        /// Duplicate keys, missing keys and read-only or fixed-size checks follow the backing
        /// dictionary's own rules, since nothing is validated here.
        /// </summary>
        void IDictionary.Add(object key, object value)
        {
            GetDictionary().Add(key, value);
        }

        void IDictionary.Clear()
        {
            GetDictionary().Clear();
        }

        bool IDictionary.Contains(object key)
        {
            return GetDictionary().Contains(key);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return GetDictionary().GetEnumerator();
        }

        bool IDictionary.IsFixedSize
        {
            get { return GetDictionary().IsFixedSize; }
        }

        bool IDictionary.IsReadOnly
        {
            get { return GetDictionary().IsReadOnly; }
        }

        object IDictionary.this[object key]
        {
            get { return GetDictionary()[key]; }
            set { GetDictionary()[key] = value; }
        }

        ICollection IDictionary.Keys
        {
            get { return GetDictionary().Keys; }
        }

        void IDictionary.Remove(object key)
        {
            GetDictionary().Remove(key);
        }

        ICollection IDictionary.Values
        {
            get { return GetDictionary().Values; }
        }

        #endregion

        #region ICollection

        void ICollection.CopyTo(Array array, int index)
        {
            GetDictionary().CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return GetDictionary().Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return GetDictionary().IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            get { return GetDictionary().SyncRoot; }
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The cast selects the plain IEnumerable enumerator of the backing dictionary rather
            // than its IDictionaryEnumerator overload.
            return ((IEnumerable) GetDictionary()).GetEnumerator();
        }

        #endregion
    }
}
