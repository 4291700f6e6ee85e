/*
 * Serializable wrappers around a PrefabLink that hand out the link's created copy, either as a
 * GameObject or as a component of type T, and convert implicitly to those types. Every read calls
 * PrefabLink.Instantiate, which creates the copy only once, so repeated reads return the same
 * object.
 */
using System;
using Assets.Source.Prefabed;
using UnityEngine;

namespace Assets.Prefabed.Runtime
{
    [Serializable]
    public class PrefabInstance
    {
        [SerializeField] private PrefabLink prefabLink;

        public static implicit operator GameObject(PrefabInstance link)
        {
            return link.Instance;
        }

        public GameObject Instance
        {
            get { return prefabLink.Instantiate(); }
        }
    }

    /// <summary>
    /// Convenience class that provides a component reference instead of 
    /// the game object. 
    /// </summary>
    [Serializable]
    public class PrefabInstance<T> where T : Component
    {
        [SerializeField] private PrefabLink prefabLink;

        public static implicit operator T(PrefabInstance<T> link)
        {
            return link.Instance;
        }

        public T Instance
        {
            get
            {
                var instance = prefabLink.Instantiate();
                // Null when the link produced no instance; otherwise GetComponent still yields
                // null if the copy has no T.
                return instance != null ? instance.GetComponent<T>() : null;
            }
        }
    }
}
