/*
 * Adapts ISerializer<T> to byte arrays. Serialize casts an object to T, writes it with a
 * BinaryWriter into a memory stream and returns the stream's bytes. Both deserializers read a T
 * back from a byte array; one returns it boxed as object and the other returns it typed.
 */
using System.IO;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class ISerializerExtensions
    {
        public static byte[] Serialize<T>(this ISerializer<T> serializer, object data)
        {
            var memoryStream = new MemoryStream();
            var binaryWriter = new BinaryWriter(memoryStream);
            // The cast requires data to be a T and throws InvalidCastException otherwise.
            serializer.Serialize(binaryWriter, (T) data);
            return memoryStream.ToArray();
        }

        public static object Deserialize<T>(this ISerializer<T> serializer, byte[] bytes)
        {
            var memoryStream = new MemoryStream(bytes);
            var binaryReader = new BinaryReader(memoryStream);
            return serializer.Deserialize(binaryReader);
        }
        
        public static T DeserializeFromBytes<T>(this ISerializer<T> serializer, byte[] bytes)
        {
            var memoryStream = new MemoryStream(bytes);
            var binaryReader = new BinaryReader(memoryStream);
            return serializer.Deserialize(binaryReader);
        }
    }
}
