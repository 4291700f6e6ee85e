/*
 * Writes a sequence as an Int32 count followed by each element through the element serializer, and
 * reads it back in the same layout. Serialize first copies the input into a pooled list, so the
 * count is known before any element is written and the source is enumerated only once.
 */
using System.Collections.Generic;
using System.IO;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityUtilities.Extensions;
using UnityUtilities.Persistence.Serializers.api;

namespace UnityUtilities.Persistence.Serializers.impl
{
    public class IEnumerableSerializer<T> : ISerializer<IEnumerable<T>>
    {
        private readonly ISerializer<T> serializer;

        public IEnumerableSerializer(ISerializer<T> serializer)
        {
            this.serializer = serializer;
        }

        public void Serialize(BinaryWriter writer, IEnumerable<T> value)
        {
            List<T> list = ListPool<T>.Get();
            list.AddRange(value);
            int count = list.Count;
            writer.Write(count);
            foreach (T element in list)
            {
                serializer.Serialize(writer, element);
            }
            list.Pool();
        }

        public IEnumerable<T> Deserialize(BinaryReader reader)
        {
            // Deserialize is an iterator, so nothing is read until the result is enumerated. The
            // reader must still be open and positioned at that point, and enumerating twice reads
            // from the stream twice.
            int elementCount = reader.ReadInt32();
            for (int i = 0; i < elementCount; i++)
            {
                yield return serializer.Deserialize(reader);
            }
        }
    }
}
