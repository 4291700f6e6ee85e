using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	/// <summary>
	/// The prefab pool offers a simple interface to access the prefab pool system easily.
	/// </summary>
	public static class PrefabPool
	{
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(PrefabPool));


		private static PrefabPoolInstance poolInstance;
		private static PrefabPoolInstance instanceAccess
		{
			get
			{
				// Unity's null check also catches a destroyed host, so a new host is created on
				// next access.
				if (poolInstance == null)
				{
					poolInstance = new GameObject("[PrefabPool]").AddComponent<PrefabPoolInstance>();
				}

				return poolInstance;
			}
		}


		public static bool HasPool(GameObject prefab)
		{
			// For a non-null prefab, even this query creates the host if none exists.
			return prefab != null && instanceAccess.HasPoolForPrefab(prefab);
		}

		public static bool HasPool(Component prefab)
		{
			return prefab != null && HasPool(prefab.gameObject);
		}

		public static T Get<T>(T prefab)
			where T : Component
		{
			return instanceAccess.Get(prefab);
		}

		public static T Get<T>(T prefab, Vector3 position, Quaternion rotation)
			where T : Component
		{
			var instance = instanceAccess.Get(prefab);
			instance.transform.position = position;
			instance.transform.rotation = rotation;
			return instance;
		}

		public static T Get<T>(T prefab, Transform parent)
			where T : Component
		{
			var instance = instanceAccess.Get(prefab);
			// Passing false keeps the prefab's local transform under the new parent.
			instance.transform.SetParent(parent, false);
			return instance;
		}

		public static GameObject Get(GameObject prefab)
		{
			return instanceAccess.Get(prefab);
		}

		public static void Pool(PoolableComponent poolable)
		{
			instanceAccess.Pool(poolable);
		}

		/// <summary>
		/// Initializes the pool and puts <amp>creationCount</amp> elements into it by instatiating the <c>prefab</c>.
		/// </summary>
		/// <param name="prefab"></param>
		/// <param name="capacity"></param>
		/// <param name="creationCount"></param>
		public static void InitializePool(GameObject prefab, int capacity, int creationCount)
		{
			instanceAccess.InitializePool(prefab, capacity, creationCount);
		}

		/// <summary>
		/// Returns the amount of objects that are currently in the pool.
		/// </summary>
		public static int GetPooledInstanceCount(GameObject prefab)
		{
			return instanceAccess.GetPooledInstanceCount(prefab);
		}

		public static void Clear()
		{
			// Does not create a host just to clear it; Unity's Destroy takes effect at the end of
			// the frame, so the host still exists until then.
			if (poolInstance != null)
			{
				poolInstance.Clear();
				UnityEngine.Object.Destroy(poolInstance.gameObject);
			}
		}

		public static void OnInstanceDestroyed(PrefabPoolInstance prefabPoolInstance)
		{
			// Only the current host clears the reference, so a stale host destroyed late does not
			// drop a newer one.
			if (prefabPoolInstance == poolInstance)
			{
				poolInstance = null;
			}
			else
			{
				LOGGER.LogWarning("[PrefabPool] The pool instance that has been destroyed is not the actual pool instance!");
			}
		}
	}
}
