/*
 * Marks an instance with a prefab id and sends it back to PrefabPool when Pool is called.
 */
using UnityEngine;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public sealed class PoolableComponent : MonoBehaviour
	{
		private int prefabId;

		public int PrefabId { get { return prefabId; } }

		public void SetPrefabId(int prefabId)
		{
			this.prefabId = prefabId;
		}

		public void Pool()
		{
			PrefabPool.Pool(this);
		}
	}
}
