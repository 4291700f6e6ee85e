/*
 * Builds a serializer from a pair of functions, so a type can be written and read without a
 * dedicated class. Serialize and Deserialize just call the stored delegates, so the caller must
 * supply functions where the reader consumes exactly what the writer produced. Null delegates are
 * not rejected in the constructor and only fail with a NullReferenceException when called.
 */
using System.IO;
using UnityUtilities.Persistence.Serializers.api;

namespace UnityUtilities.Persistence.Serializers.impl
{
    public class DelegatedSerializer<T> : ISerializer<T>
    {
        public delegate void SerializeDelegate(BinaryWriter writer, T value);
        public delegate T DeserializeDelegate(BinaryReader reader);
        
        private readonly SerializeDelegate serializeDelegate;
        private readonly DeserializeDelegate deserializeDelegate;

        public DelegatedSerializer(SerializeDelegate serializeDelegate, DeserializeDelegate deserializeDelegate)
        {
            this.serializeDelegate = serializeDelegate;
            this.deserializeDelegate = deserializeDelegate;
        }

        public void Serialize(BinaryWriter writer, T value)
        {
            serializeDelegate.Invoke(writer, value);
        }

        public T Deserialize(BinaryReader reader)
        {
            return deserializeDelegate.Invoke(reader);
        }
    }
}
