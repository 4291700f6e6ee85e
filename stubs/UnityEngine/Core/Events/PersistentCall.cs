// Part of the Unity engine stand-in: a persistent call of a UnityEvent, as prefab data lists it: the
// target object ("#..." inside the prefab) and the public method, taking no argument, called on it or on
// one of its components.
using System;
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

        /// <summary>Calls the method on the first of the object and its components that has it; a target
        /// destroyed or missing is skipped, as the engine does.</summary>
        internal void Invoke()
        {
            var gameObject = target as GameObject ?? (target is Component component ? component.gameObject : null);
            if (!gameObject)
            {
                return;
            }
            foreach (var candidate in new Object[] { gameObject }.Concat(gameObject.ComponentList))
            {
                var found = candidate.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == 0);
                if (found == null)
                {
                    continue;
                }
                try
                {
                    found.Invoke(candidate, new object[0]);
                }
                catch (TargetInvocationException exception)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
                return;
            }
            Debug.LogError("Persistent call: " + gameObject.name + " has no public method " + method + " taking no argument.");
        }
    }
}
