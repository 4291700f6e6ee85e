// Stand-in for the Unity engine's Component: something attached to a GameObject, reaching its object,
// its transform and its sibling components.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;

        /// <summary>Makes a component of the type for the object, running the type's constructor as the engine does.</summary>
        internal static Component Create(Type type, GameObject owner)
        {
            // For an abstract type Unity's AddComponent logs an error and returns null; this stub
            // throws ArgumentException instead.
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("Cannot add a component of type " + type.FullName);
            }
            var component = (Component)Activator.CreateInstance(type, true);
            SerializedFields.FillDefaults(component);
            component.owner = owner;
            return component;
        }

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        /// <summary>A component's name is its object's name.</summary>
        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public void GetComponents<T>(List<T> results)
        {
            owner.GetComponents(results);
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            owner.GetComponentsInChildren(results);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            owner.GetComponentsInChildren(includeInactive, results);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }
}
