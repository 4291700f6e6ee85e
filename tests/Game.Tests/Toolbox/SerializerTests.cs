/*
 * Checks that a sequence serializer built on a delegated string serializer writes a list to a
 * stream and reads the same strings back in order.
 */
using System.IO;
using System.Linq;
using UnityUtilities.Persistence.Serializers.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class SerializerTests
    {
        [Fact]
        public void SerializerRoundTrip()
        {
            var serializer = new IEnumerableSerializer<string>(
                new DelegatedSerializer<string>((writer, value) => writer.Write(value), reader => reader.ReadString()));
            var stream = new MemoryStream();

            serializer.Serialize(new BinaryWriter(stream), new[] { "spell", "saga" });
            // Rewinding makes reading start at the bytes just written.
            stream.Position = 0;

            Assert.Equal(new[] { "spell", "saga" }, serializer.Deserialize(new BinaryReader(stream)).ToList());
        }
    }
}
