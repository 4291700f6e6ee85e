// Part of the stand-in for the multiplayer service's client: writes event contents to bytes and reads
// them back, as they would travel over the network. Plain values, strings, their arrays, object arrays
// and Hashtables are written as they are; other objects need a custom type registered with
// PhotonPeer.RegisterType, and come back as new objects made by its deserialize method.
using System;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    internal static class LoopbackProtocol
    {
        private const byte NullTag = 0;
        private const byte BoolTag = 1;
        private const byte ByteTag = 2;
        private const byte ShortTag = 3;
        private const byte IntTag = 4;
        private const byte LongTag = 5;
        private const byte FloatTag = 6;
        private const byte DoubleTag = 7;
        private const byte StringTag = 8;
        private const byte ByteArrayTag = 9;
        private const byte IntArrayTag = 10;
        private const byte StringArrayTag = 11;
        private const byte ObjectArrayTag = 12;
        private const byte HashtableTag = 13;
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
                case bool boolValue:
                    writer.Write(BoolTag);
                    writer.Write(boolValue);
                    break;
                case byte byteValue:
                    writer.Write(ByteTag);
                    writer.Write(byteValue);
                    break;
                case short shortValue:
                    writer.Write(ShortTag);
                    writer.Write(shortValue);
                    break;
                case int intValue:
                    writer.Write(IntTag);
                    writer.Write(intValue);
                    break;
                case long longValue:
                    writer.Write(LongTag);
                    writer.Write(longValue);
                    break;
                case float floatValue:
                    writer.Write(FloatTag);
                    writer.Write(floatValue);
                    break;
                case double doubleValue:
                    writer.Write(DoubleTag);
                    writer.Write(doubleValue);
                    break;
                case string stringValue:
                    writer.Write(StringTag);
                    writer.Write(stringValue);
                    break;
                case byte[] bytes:
                    writer.Write(ByteArrayTag);
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                    break;
                case int[] ints:
                    writer.Write(IntArrayTag);
                    writer.Write(ints.Length);
                    foreach (var item in ints)
                    {
                        writer.Write(item);
                    }
                    break;
                case string[] strings:
                    writer.Write(StringArrayTag);
                    writer.Write(strings.Length);
                    foreach (var item in strings)
                    {
                        Write(writer, item);
                    }
                    break;
                case object[] objects:
                    writer.Write(ObjectArrayTag);
                    writer.Write(objects.Length);
                    foreach (var item in objects)
                    {
                        Write(writer, item);
                    }
                    break;
                case Hashtable table:
                    writer.Write(HashtableTag);
                    writer.Write(table.Count);
                    foreach (var entry in table)
                    {
                        Write(writer, entry.Key);
                        Write(writer, entry.Value);
                    }
                    break;
                default:
                    WriteCustom(writer, value);
                    break;
            }
        }

        private static void WriteCustom(BinaryWriter writer, object value)
        {
            if (!PhotonPeer.TryGetSerializer(value.GetType(), out var code, out var serialize))
            {
                throw new ArgumentException("Can't send an object of type " + value.GetType().FullName
                    + ": it is not a plain value and no custom type is registered for it with PhotonPeer.RegisterType.");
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
                case BoolTag:
                    return reader.ReadBoolean();
                case ByteTag:
                    return reader.ReadByte();
                case ShortTag:
                    return reader.ReadInt16();
                case IntTag:
                    return reader.ReadInt32();
                case LongTag:
                    return reader.ReadInt64();
                case FloatTag:
                    return reader.ReadSingle();
                case DoubleTag:
                    return reader.ReadDouble();
                case StringTag:
                    return reader.ReadString();
                case ByteArrayTag:
                    return reader.ReadBytes(reader.ReadInt32());
                case IntArrayTag:
                {
                    var ints = new int[reader.ReadInt32()];
                    for (var i = 0; i < ints.Length; i++)
                    {
                        ints[i] = reader.ReadInt32();
                    }
                    return ints;
                }
                case StringArrayTag:
                {
                    var strings = new string[reader.ReadInt32()];
                    for (var i = 0; i < strings.Length; i++)
                    {
                        strings[i] = (string)Read(reader);
                    }
                    return strings;
                }
                case ObjectArrayTag:
                {
                    var objects = new object[reader.ReadInt32()];
                    for (var i = 0; i < objects.Length; i++)
                    {
                        objects[i] = Read(reader);
                    }
                    return objects;
                }
                case HashtableTag:
                {
                    var table = new Hashtable();
                    var count = reader.ReadInt32();
                    for (var i = 0; i < count; i++)
                    {
                        var key = Read(reader);
                        table[key] = Read(reader);
                    }
                    return table;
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
