// Part of the Unity engine stand-in: tells Newtonsoft.Json to read and write what the engine's
// serializer does (the serialized fields, no properties) for JsonUtility, and to call
// ISerializationCallbackReceiver around it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine.StandIn
{
    internal sealed class UnityContractResolver : DefaultContractResolver
    {
        internal static readonly UnityContractResolver Instance = new UnityContractResolver();

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            return SerializedFields.Of(objectType).Cast<MemberInfo>().ToList();
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.Readable = true;
            property.Writable = true;
            var type = ((FieldInfo)member).FieldType;
            if (typeof(Object).IsAssignableFrom(type))
            {
                property.Converter = ObjectReferenceConverter.Instance;
            }
            else if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType())
                || type.IsGenericType && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                property.ItemConverter = ObjectReferenceConverter.Instance;
            }
            return property;
        }

        /// <summary>An engine object is read as an object of fields, even where it is a collection (Transform).</summary>
        protected override JsonContract CreateContract(Type objectType)
        {
            return typeof(Object).IsAssignableFrom(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
            {
                contract.OnSerializingCallbacks.Add((target, context) => ((ISerializationCallbackReceiver)target).OnBeforeSerialize());
                contract.OnDeserializedCallbacks.Add((target, context) => ((ISerializationCallbackReceiver)target).OnAfterDeserialize());
            }
            return contract;
        }
    }
}
