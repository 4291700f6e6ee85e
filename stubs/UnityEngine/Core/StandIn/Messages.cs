// Part of the Unity engine stand-in: finds and calls the engine's messages (Awake, Start, Update, ...)
// on scripts by name through reflection, private methods too, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> Cache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        /// <summary>The method of that name on the script's type or its bases above MonoBehaviour (the other
        /// stand-ins' components included), taking that many arguments.</summary>
        internal static MethodInfo Find(Type type, string name, int argumentCount)
        {
            var key = Tuple.Create(type, name, argumentCount);
            if (Cache.TryGetValue(key, out var found))
            {
                return found;
            }
            for (var current = type; current != null && current != typeof(MonoBehaviour) && current != typeof(Behaviour) && current != typeof(Component) && current != typeof(Object); current = current.BaseType)
            {
                found = current.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentCount && !m.IsGenericMethodDefinition);
                if (found != null)
                {
                    break;
                }
            }
            Cache[key] = found;
            return found;
        }

        /// <summary>Calls a message with no arguments; a message written as a coroutine is started as one.
        /// An exception is logged, as the engine does, and the caller goes on.</summary>
        internal static bool Call(Object target, string name)
        {
            var method = Find(target.GetType(), name, 0);
            if (method == null)
            {
                return false;
            }
            Invoke(target, method, new object[0]);
            return true;
        }

        /// <summary>Calls a message that takes no argument or one argument.</summary>
        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            var method = Find(target.GetType(), name, 1);
            if (method != null && (value == null ? !method.GetParameters()[0].ParameterType.IsValueType : method.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Invoke(target, method, new[] { value });
                return true;
            }
            method = Find(target.GetType(), name, 0);
            if (method != null)
            {
                Invoke(target, method, new object[0]);
                return true;
            }
            return false;
        }

        /// <summary>Sends a message with no arguments to every script on the object.</summary>
        internal static void SendToObject(GameObject gameObject, string name)
        {
            if (gameObject.IsAsset)
            {
                return;
            }
            foreach (var behaviour in gameObject.ComponentList.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour && behaviour.Awoken)
                {
                    Call(behaviour, name);
                }
            }
        }

        private static void Invoke(Object target, MethodInfo method, object[] arguments)
        {
            try
            {
                var result = method.Invoke(target, arguments);
                if (result is IEnumerator routine && target is MonoBehaviour behaviour)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException ?? exception);
            }
        }
    }
}
