using System.Collections.Generic;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
    /// <summary>
    /// Pool class to dynamically create and reuse GameObject prefab instances easily.
    /// This allows us to have much faster access to pooled objects.
    /// </summary>
    public class PrefabPoolInstance : MonoBehaviour
    {

        /// <summary>
        /// The starting capacity of the object pool. Defaults to 10.
        /// </summary>
        public int DefaultPoolCapacity = 10;

        /// <summary>
        /// Pools are keyed by the prefab's instance ID, which is only stable within one session.
        /// </summary>
        private Dictionary<int, GameObjectPool> prefabPools;

        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(PrefabPoolInstance));

        /// <summary>
        /// The dictionary exists only after Awake, so calls before then throw.
        /// </summary>
        private void Awake()
        {
            prefabPools = new Dictionary<int, GameObjectPool>();
        }

        private void OnDestroy()
        {
            // Lets the static PrefabPool drop its reference to this component when it is
            // destroyed.
            PrefabPool.OnInstanceDestroyed(this);
        }

        /// <summary>
        /// Returns an instance of the passed prefab with the PoolableComponent attached already.
        /// <b>Note:</b> You MUST pool each instance you create after you're done with it, otherwise you will be using up
        /// unnecessary memory.
        /// </summary>
        /// <typeparam name="T">The generic type of the prefab.</typeparam>
        /// <param name="prefab">The prefab.</param>
        /// <returns>The instance.</returns>
        public T Get<T>(T prefab) where T : Component
        {
            if (prefab == null)
            {
                LOGGER.LogError("[PrefabPool] Prefab is null!");
                // Logs and returns null rather than throwing on a null prefab.
                return default(T);
            }

            var instance = Get(prefab.gameObject);
            // Returns null if the instance lacks a component of type T.
            return instance.GetComponent<T>();
        }

        /// <summary>
        /// Returns an instance of the passed prefab with the PoolableComponent attached already.
        /// <b>Note:</b> You MUST pool each instance you create after you're done with it, otherwise you will be using up
        /// unnecessary memory.
        /// </summary>
        /// <param name="prefab">The prefab.</param>
        /// <returns>The instance.</returns>
        public GameObject Get(GameObject prefab)
        {
            if (prefab == null)
            {
                LOGGER.LogError("[PrefabPool] Prefab is null!");
                return null;
            }

            var pool = GetPool(prefab);
            GameObject instance = null;
            // We have to evaluate the return value of pool.Get, because it may be null.
            do
            {
                instance = pool.Get();
            } while (instance == null);
            // Handed-out instances leave this host's pool container, so clearing the pool does not
            // destroy instances still in use.
            instance.transform.SetParent(null, false);
            // Ensures the component exists so Pool can later find the right pool by its stored
            // prefab ID.
            var poolable = instance.RequireComponent<PoolableComponent>();

            var prefabId = GetPrefabId(prefab);
            poolable.SetPrefabId(prefabId);

            return instance;
        }

        /// <summary>
        /// Returns the specified object instance to the pool. The object will be reinitialized on next use.
        /// </summary>
        /// <param name="poolable">The poolable object instance.</param>
        public void Pool(PoolableComponent poolable)
        {
            if (poolable == null)
            {
                LOGGER.LogWarning("[Tried to pool a null object!");
                return;
            }

            var prefabId = poolable.PrefabId;
            GameObjectPool pool;
            // An instance whose prefab has no pool here is destroyed instead of kept.
            if (prefabPools.TryGetValue(prefabId, out pool))
            {
                pool.Pool(poolable.gameObject);
            }
            else
            {
                LOGGER.LogWarning(
                    "[Tried to pool '{0}' with prefabId='{1}' but a pool could not be found! Instance will be destroyed.",
                    poolable, poolable.PrefabId);
                Destroy(poolable.gameObject);
            }
        }

        /// <summary>
        /// Gets the ID of the passed GameObject prefab.
        /// </summary>
        /// <param name="prefab">The prefab to get the id from.</param>
        /// <returns>The prefab's instance ID.</returns>
        public int GetPrefabId(GameObject prefab)
        {
            // A null prefab maps to -1, which no pool key uses, so lookups report none.
            return prefab != null ? prefab.GetInstanceID() : -1;
        }

        /// <summary>
        /// Programmatically initialize an object pool before we have a need for it.
        /// This will allow us to ultimately prevent jittering during runtime.
        /// </summary>
        /// <param name="prefab">The object prefab to create the pool for</param>
        /// <param name="capacity">The max. amount of objects the pool can contain at once. This will be grown dynamically by default.</param>
        /// <param name="creationCount">The amount of objects that will be created initially in the pool.</param>
        public void InitializePool(Component prefab, int capacity, int creationCount)
        {
            InitializePool(prefab.gameObject, capacity, creationCount);
        }

        /// <summary>
        /// Programmatically initialize an object pool before we have a need for it.
        /// This will allow us to ultimately prevent jittering during runtime.
        /// </summary>
        /// <param name="prefab">The object prefab to create the pool for</param>
        /// <param name="capacity">The max. amount of objects the pool can contain at once. This will be grown dynamically by default.</param>
        /// <param name="creationCount">The amount of objects that will be created initially in the pool.</param>
        public void InitializePool(GameObject prefab, int capacity, int creationCount)
        {
            // Creates the pool on demand with the default capacity, then applies the requested
            // capacity before filling.
            var pool = GetPool(prefab);
            pool.SetCapacity(capacity);
            pool.FillPool(creationCount);
        }

        /// <summary>
        /// Sets the maximum capacity of the specified GameObject prefab´s pool.
        /// </summary>
        /// <param name="prefab">The prefab that identifies the pool.</param>
        /// <param name="capacity">The new capcity of the pool.</param>
        public void SetPoolCapacity(GameObject prefab, int capacity)
        {
            var pool = GetPool(prefab);
            pool.SetCapacity(capacity);
        }

        /// <summary>
        /// Clears the pool for the specified prefab
        /// </summary>
        /// <param name="prefab">The prefab</param>
        public void ClearPool(GameObject prefab)
        {
            int prefabId = GetPrefabId(prefab);
            GameObjectPool pool;
            if (prefabPools.TryGetValue(prefabId, out pool))
            {
                pool.Clear();
            }
        }

        /// <summary>
        /// Clear all pools in this instance
        /// </summary>
        public void Clear()
        {
            foreach (var pool in prefabPools.Values)
            {
                pool.Clear();
            }
        }

        /// <summary>
        /// Determines whether the instance has a pool for the specified prefab.
        /// </summary>
        /// <param name="prefab">The prefab.</param>
        /// <returns>
        /// <c>true</c> if the instance has a pool for the prefab; otherwise, <c>false</c>.
        /// </returns>
        public bool HasPoolForPrefab(GameObject prefab)
        {
            int prefabId = GetPrefabId(prefab);
            return prefabPools.ContainsKey(prefabId);
        }

        /// <summary>
        /// Gets the amount of instances pooled asssociated with the specified prefab.
        /// </summary>
        /// <param name="prefab">The prefab.</param>
        /// <returns>The pooled instance count.</returns>
        public int GetPooledInstanceCount(GameObject prefab)
        {
            int prefabId = GetPrefabId(prefab);
            GameObjectPool pool;
            return prefabPools.TryGetValue(prefabId, out pool) ? pool.PooledCount : 0;
        }

        private GameObjectPool GetPool(GameObject prefab)
        {
            // Unlike GetPrefabId, this throws on a null prefab.
            var prefabId = prefab.GetInstanceID();
            GameObjectPool pool;
            if (!prefabPools.TryGetValue(prefabId, out pool))
            {
                // Each pool gets its own child object named after the prefab to hold inactive
                // instances.
                var poolParent = new GameObject("[Pool] " + prefab.name).transform;
                poolParent.SetParent(transform);
                pool = new GameObjectPool(DefaultPoolCapacity, prefab, poolParent);
                prefabPools.Add(prefabId, pool);
            }

            return pool;
        }
    }
}
