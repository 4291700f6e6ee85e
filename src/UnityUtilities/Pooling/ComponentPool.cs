/*
 * Pools instances of a prefab component through hooks that the base pool class calls. New
 * instances are created from the prefab under Parent, taken ones are activated, returned ones are
 * deactivated and moved back under Parent, and disposed ones have their GameObject destroyed. The
 * constructor rejects a null prefab so that CreateInstance always has something to copy.
 */
using System;
using Assets.Prefabed.Runtime;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace UnityUtilities.Pooling
{
    public class ComponentPool<T> : AObjectPool<T> where T : Component
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ComponentPool<T>));
        
        public Transform Parent { get; set; }
        
        private readonly T prefab;

        public ComponentPool(Transform parent, T prefab, int capacity) : base(capacity)
        {
            if (prefab == null)
            {
                throw new ArgumentNullException(nameof(prefab));
            }
            
            this.prefab = prefab;
            Parent = parent;
        }

        protected override T CreateInstance()
        {
            T instance = PrefabInstantiator.Instantiate(prefab);
            // worldPositionStays false keeps the prefab's local position, rotation and scale, now
            // relative to Parent.
            instance.transform.SetParent(Parent, false);
            return instance;
        }

        protected override void DisposeInstance(T instance)
        {
            GameObject.Destroy(instance.gameObject);
        }

        protected override void BeforeGet(T instance)
        {
            base.BeforeGet(instance);
            instance.gameObject.SetActive(true);
        }
        
        protected override void BeforePool(T instance)
        {
            base.BeforePool(instance);
            
            instance.gameObject.SetActive(false);
            // Reparenting on return undoes any reparenting done while the instance was in use;
            // with Parent null, the instance goes to the scene root.
            instance.transform.SetParent(Parent, false);
        }

        protected override bool IsValidInstance(T instance)
        {
            // Unity's overloaded null check also catches instances whose GameObject was destroyed
            // while they were out of the pool.
            if (instance == null)
            {
                LOGGER.LogWarning("Tried to log null instance!");
                return false;
            }
            return true;
        }
    }
}
