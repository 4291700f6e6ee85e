// Part of the stand-in for the anti-cheat library's obscured types (CodeStage.AntiCheat.ObscuredTypes):
// writes each obscured value as the plain value it holds and reads it back, for Newtonsoft.Json
// and so for the engine stand-in's JsonUtility.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// JSON converter of ObscuredInt, ObscuredLong, ObscuredFloat, ObscuredBool and ObscuredString:
    /// each is written as its plain value (5, 5.5, true, "text") and read back from one.
    /// </summary>
    public class ObscuredJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ObscuredInt)
                || objectType == typeof(ObscuredLong)
                || objectType == typeof(ObscuredFloat)
                || objectType == typeof(ObscuredBool)
                || objectType == typeof(ObscuredString);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            switch (value)
            {
                case null:
                    writer.WriteNull();
                    break;
                case ObscuredInt obscuredInt:
                    writer.WriteValue((int) obscuredInt);
                    break;
                case ObscuredLong obscuredLong:
                    writer.WriteValue((long) obscuredLong);
                    break;
                case ObscuredFloat obscuredFloat:
                    writer.WriteValue((float) obscuredFloat);
                    break;
                case ObscuredBool obscuredBool:
                    writer.WriteValue((bool) obscuredBool);
                    break;
                case ObscuredString obscuredString:
                    writer.WriteValue((string) obscuredString);
                    break;
                default:
                    throw new JsonSerializationException("Not an obscured type: " + value.GetType());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return objectType == typeof(ObscuredString) ? null : Activator.CreateInstance(objectType);
            }
            if (objectType == typeof(ObscuredInt))
            {
                return (ObscuredInt) serializer.Deserialize<int>(reader);
            }
            if (objectType == typeof(ObscuredLong))
            {
                return (ObscuredLong) serializer.Deserialize<long>(reader);
            }
            if (objectType == typeof(ObscuredFloat))
            {
                return (ObscuredFloat) serializer.Deserialize<float>(reader);
            }
            if (objectType == typeof(ObscuredBool))
            {
                return (ObscuredBool) serializer.Deserialize<bool>(reader);
            }
            if (objectType == typeof(ObscuredString))
            {
                return (ObscuredString) serializer.Deserialize<string>(reader);
            }
            throw new JsonSerializationException("Not an obscured type: " + objectType);
        }
    }
}
