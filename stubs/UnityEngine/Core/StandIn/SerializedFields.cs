// Part of the Unity engine stand-in: the engine's rule for which fields are serialized (public ones and
// [SerializeField] ones, of serializable types, not static, readonly or [NonSerialized]); used when
// cloning objects and by JsonUtility; and the engine's defaults: a serialized field of a string, array,
// list or serializable class is never null once the engine has made or loaded the object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class SerializedFields
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> Cache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The serialized fields of the type, base classes first, stopping at the engine's own bases.</summary>
        internal static FieldInfo[] Of(Type type)
        {
            lock (Cache)
            {
                if (Cache.TryGetValue(type, out var fields))
                {
                    return fields;
                }
                var chain = new List<Type>();
                for (var current = type; current != null && current != typeof(object) && !IsEngineBase(current); current = current.BaseType)
                {
                    chain.Insert(0, current);
                }
                fields = chain.SelectMany(t => t.GetFields(Declared)).Where(IsSerialized).ToArray();
                Cache[type] = fields;
                return fields;
            }
        }

        /// <summary>The engine bases whose bookkeeping is not data: Object, Component, Behaviour, MonoBehaviour, ScriptableObject.</summary>
        internal static bool IsEngineBase(Type type)
        {
            return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(ScriptableObject) || type == typeof(Transform) || type == typeof(GameObject);
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsNotSerialized || field.IsLiteral)
            {
                return false;
            }
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(field.FieldType, true);
        }

        internal static bool IsSerializableType(Type type, bool allowCollection)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return allowCollection && type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), false);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializableType(type.GetGenericArguments()[0], false);
            }
            if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (type.IsValueType && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
            {
                return true;
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System"))
            {
                return false;
            }
            return type.IsSerializable;
        }

        /// <summary>Gives the null serialized fields of a string, array, list or serializable class an empty
        /// value, as the engine does, down to the engine's depth limit.</summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 7)
            {
                return;
            }
            foreach (var field in Of(target.GetType()))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || type.IsValueType)
                {
                    continue;
                }
                if (type == typeof(string))
                {
                    field.SetValue(target, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    var value = Activator.CreateInstance(type, true);
                    field.SetValue(target, value);
                    if (!type.IsGenericType)
                    {
                        FillDefaults(value, depth + 1);
                    }
                }
            }
        }
    }
}
