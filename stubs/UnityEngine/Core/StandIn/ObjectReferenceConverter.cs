// Part of the Unity engine stand-in: how JsonUtility writes and reads a field that refers to an engine
// object. It writes {"instanceID": id}, as the engine does; it reads that form back to a live object,
// an object with "m_Script" as an asset of that class embedded in the data (an animator state's
// behaviours), or a string: "#..." a reference inside the prefab being read (PrefabReader), else a
// Resources path (how the game's shipped data files refer to other assets).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.StandIn
{
    internal sealed class ObjectReferenceConverter : JsonConverter
    {
        internal static readonly ObjectReferenceConverter Instance = new ObjectReferenceConverter();

        public override bool CanConvert(Type objectType)
        {
            return typeof(Object).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var target = value as Object;
            writer.WriteStartObject();
            writer.WritePropertyName("instanceID");
            writer.WriteValue(target ? target.GetInstanceID() : 0);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            switch (token.Type)
            {
                case JTokenType.String:
                    var path = (string)token;
                    if (path.StartsWith("#"))
                    {
                        return PrefabReader.Resolve(path, objectType);
                    }
                    return string.IsNullOrEmpty(path) ? null : Resources.Load(path, objectType);
                case JTokenType.Object when token["m_Script"] != null:
                    var type = Resources.FindType((string)token["m_Script"], objectType);
                    return type == null ? null : Resources.CreateAsset(type, token.ToString(), type.Name);
                case JTokenType.Object:
                    var id = (int?)token["instanceID"] ?? 0;
                    return id == 0 ? null : FindLive(id, objectType);
                default:
                    return null;
            }
        }

        private static Object FindLive(int id, Type objectType)
        {
            foreach (var gameObject in GameObject.All)
            {
                if (gameObject.GetInstanceID() == id)
                {
                    return objectType.IsInstanceOfType(gameObject) ? gameObject : null;
                }
                var component = gameObject.ComponentList.FirstOrDefault(c => c.GetInstanceID() == id);
                if (component != null)
                {
                    return objectType.IsInstanceOfType(component) ? component : null;
                }
            }
            var live = Object.FindById(id);
            return objectType.IsInstanceOfType(live) ? live : null;
        }
    }
}
