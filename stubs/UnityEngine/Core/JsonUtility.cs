// Stand-in for the Unity engine's JsonUtility: JSON of an object's serialized fields (public ones and
// [SerializeField] ones, no properties), handing on to Newtonsoft.Json.
using System;
using Newtonsoft.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static JsonSerializerSettings Settings(Formatting formatting)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = UnityContractResolver.Instance,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Formatting = formatting,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(obj, Settings(prettyPrint ? Formatting.Indented : Formatting.None));
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        /// <summary>A new object of the type from the JSON; engine objects cannot be made this way, as in the engine.</summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json) || type == null)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            }
            return JsonConvert.DeserializeObject(json, type, Settings(Formatting.None));
        }

        /// <summary>Writes the JSON's values over the object's fields; fields the JSON lacks keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings(Formatting.None));
        }
    }
}
