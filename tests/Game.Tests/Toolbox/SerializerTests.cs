using System.IO;
using UnityUtilities.Persistence.Serializers.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class SerializerTests
    {
        [Fact]
        public void SerializerRoundTrip()
        {
            var serializer = new DelegatedSerializer<string>((writer, value) => writer.Write(value), reader => reader.ReadString());
            var stream = new MemoryStream();

            serializer.Serialize(new BinaryWriter(stream), "spell");
            serializer.Serialize(new BinaryWriter(stream), "saga");
            stream.Position = 0;
            var reader = new BinaryReader(stream);

            Assert.Equal("spell", serializer.Deserialize(reader));
            Assert.Equal("saga", serializer.Deserialize(reader));
        }
    }
}
