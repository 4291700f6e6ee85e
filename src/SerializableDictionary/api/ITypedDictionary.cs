using System;

namespace SerializableDictionary.api
{
    /// <summary>
    /// A dictionary that tells the types of its keys and values.
    /// </summary>
    public interface ITypedDictionary
    {
        Type KeyType { get; }

        Type ValueType { get; }
    }
}
