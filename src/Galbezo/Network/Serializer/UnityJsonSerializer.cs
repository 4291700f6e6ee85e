/*
 * Converts messages to and from UTF-8 JSON bytes with Unity's JsonUtility. The generic Deserialize
 * casts the result of the Type-based overload.
 */
using System;
using UnityEngine;
using System.Text;

namespace Galbezo.Network.Serializer
{
    public class UnityJsonSerializer : ISerializer
    {
        public byte[] Serialize(object message)
        {
            // JsonUtility writes only the fields Unity can serialize, such as public ones.
            var json = JsonUtility.ToJson(message);
            
            return Encoding.UTF8.GetBytes(json);
        }

        public object Deserialize(byte[] message, Type objectType)
        {
            string json = Encoding.UTF8.GetString(message);
            return JsonUtility.FromJson(json, objectType);
        }

        public T Deserialize<T>(byte[] message)
        {
            return (T) this.Deserialize(message, typeof(T));
        }
    }
}
