/*
 * Returns a GameObject, or a component's GameObject, to the prefab pool when it carries a
 * PoolableComponent, and destroys it otherwise.
 */
using UnityEngine;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public static class PoolExtensions
	{
		public static void Pool(this GameObject gameObject)
		{
			// Unity's overloaded comparison also treats already destroyed objects as null, so
			// these return early.
			if (gameObject == null)
				return;
			var poolable = gameObject.GetComponent<PoolableComponent>();
			if (poolable != null)
			{
				poolable.Pool();
			}
			else
			{
				Object.Destroy(gameObject);
			}
		}

		public static void Pool(this Component component)
		{
			if (component == null)
				return;
			var poolable = component.GetComponent<PoolableComponent>();
			if (poolable != null)
			{
				poolable.Pool();
			}
			else
			{
				// Destroys the whole GameObject, not just the component.
				Object.Destroy(component.gameObject);
			}
		}
	}
}
