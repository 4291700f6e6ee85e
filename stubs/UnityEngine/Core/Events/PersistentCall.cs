// Part of the Unity engine stand-in: a persistent call of a UnityEvent, as prefab data lists it: the
// target object ("#..." inside the prefab), the public method called on it or on one of its components,
// and the method's one plain argument (int, float, string or bool), if it takes one.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    [Serializable]
    internal sealed class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;

        /// <summary>Calls the method on the first of the object and its components that has it; a target
        /// destroyed or missing is skipped, as the engine does.</summary>
        internal void Invoke()
        {
            var gameObject = target as GameObject ?? (target is Component component ? component.gameObject : null);
            if (!gameObject)
            {
                return;
            }
            var parameterCount = argument == null ? 0 : 1;
            foreach (var candidate in new Object[] { gameObject }.Concat(gameObject.ComponentList))
            {
                var found = candidate.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == parameterCount
                        && (parameterCount == 0 || IsPlain(m.GetParameters()[0].ParameterType)));
                if (found == null)
                {
                    continue;
                }
                var arguments = parameterCount == 0 ? new object[0] : new[] { Convert.ChangeType(argument, found.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                try
                {
                    found.Invoke(candidate, arguments);
                }
                catch (TargetInvocationException exception)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
                return;
            }
            Debug.LogError("Persistent call: " + gameObject.name + " has no public method " + method + " taking " + parameterCount + " argument(s).");
        }

        private static bool IsPlain(Type type)
        {
            return type == typeof(int) || type == typeof(float) || type == typeof(string) || type == typeof(bool);
        }
    }
}
