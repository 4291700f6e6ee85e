// Part of the stand-in for the multiplayer service's client: writes event contents to bytes and reads
// them back, as they would travel over the network. Null and object arrays are written as they are (the
// game's events carry nothing or its own types); other objects need a custom type registered with
// PhotonPeer.RegisterType, and come back as new objects made by its deserialize method.
using System;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    internal static class LoopbackProtocol
    {
        private const byte NullTag = 0;
        private const byte ObjectArrayTag = 12;
        private const byte CustomTag = 14;

        public static byte[] Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    Write(writer, value);
                }
                return stream.ToArray();
            }
        }

        public static object Deserialize(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
            {
                return Read(reader);
            }
        }

        private static void Write(BinaryWriter writer, object value)
        {
            switch (value)
            {
                case null:
                    writer.Write(NullTag);
                    break;
                case object[] objects:
                    writer.Write(ObjectArrayTag);
                    writer.Write(objects.Length);
                    foreach (var item in objects)
                    {
                        Write(writer, item);
                    }
                    break;
                default:
                    // Photon's own protocol writes common types such as int, string, byte[] and
                    // Hashtable natively; this stub sends them to WriteCustom, which throws unless
                    // a custom type was registered for them.
                    WriteCustom(writer, value);
                    break;
            }
        }

        private static void WriteCustom(BinaryWriter writer, object value)
        {
            if (!PhotonPeer.TryGetSerializer(value.GetType(), out var code, out var serialize))
            {
                throw new ArgumentException("Can't send an object of type " + value.GetType().FullName
                    + ": it is not null or an object array and no custom type is registered for it with PhotonPeer.RegisterType.");
            }

            var bytes = serialize(value) ?? new byte[0];
            writer.Write(CustomTag);
            writer.Write(code);
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        private static object Read(BinaryReader reader)
        {
            var tag = reader.ReadByte();
            switch (tag)
            {
                case NullTag:
                    return null;
                case ObjectArrayTag:
                {
                    var objects = new object[reader.ReadInt32()];
                    for (var i = 0; i < objects.Length; i++)
                    {
                        objects[i] = Read(reader);
                    }
                    return objects;
                }
                case CustomTag:
                    return ReadCustom(reader);
                default:
                    throw new InvalidDataException("Unknown value tag " + tag + " in event data.");
            }
        }

        private static object ReadCustom(BinaryReader reader)
        {
            var code = reader.ReadByte();
            var bytes = reader.ReadBytes(reader.ReadInt32());
            if (!PhotonPeer.TryGetDeserializer(code, out var deserialize))
            {
                throw new InvalidDataException("No custom type is registered under code " + code + ".");
            }
            return deserialize(bytes);
        }
    }
}
