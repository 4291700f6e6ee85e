/*
 * Pools instantiated copies of one prefab. Idle copies are deactivated and parented under the
 * container, while copies handed out are reactivated. Copies dropped by the pool are destroyed
 * through Unity rather than disposed.
 */
using Assets.GameToolBox.GameUtilities.Pooling.api;
using UnityEngine;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public class GameObjectPool : AObjectPool<GameObject>
	{
		public readonly GameObject Prefab;
		private readonly Transform poolContainer;


		public GameObjectPool(int capacity, GameObject prefab, Transform poolContainer)
			: base(capacity)
		{
			this.Prefab = prefab;
			this.poolContainer = poolContainer;
		}

		public GameObjectPool(int capacity, GameObject prefab)
			: this(capacity, prefab, null) {}

		protected override GameObject CreateInstance()
		{
			// The false argument keeps the prefab's local transform values relative to the
			// container instead of preserving its world position.
			return Object.Instantiate(Prefab, poolContainer, false);
		}

		protected override void DisposeInstance(GameObject instance)
		{
			Object.Destroy(instance);
		}

		protected override void BeforeGet(GameObject instance)
		{
			base.BeforeGet(instance);

			instance.SetActive(true);
		}

		protected override void BeforePool(GameObject instance)
		{
			base.BeforePool(instance);

			var poolableComponents = ListPool<IPoolable>.Get();
			// Passing true also collects components on inactive children, so copies with disabled
			// parts still get their BeforePool call.
			instance.GetComponentsInChildren(true, poolableComponents);
			foreach (var poolable in poolableComponents)
			{
				poolable.BeforePool();
			}
			ListPool<IPoolable>.Pool(poolableComponents);

			// Deactivation comes before reparenting, and copies created by FillPool pass through
			// here too, so they start out inactive.
			instance.SetActive(false);
			instance.transform.SetParent(poolContainer, false);
		}
	}
}
