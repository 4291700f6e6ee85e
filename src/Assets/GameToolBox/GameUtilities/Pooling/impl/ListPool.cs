/*
 * Recycles List instances per element type through a static pool that keeps up to 10 idle lists. A
 * list is cleared both when it is returned and when it is handed out. Lists returned past that
 * limit are simply dropped.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public static class ListPool<TElementType>
	{
		private static readonly InternalPool pool = new InternalPool(10);


		public static List<TElementType> Get()
		{
			return pool.Get();
		}

		public static List<TElementType> Get(int capacity)
		{
			var list = pool.Get();
			// Only grows the capacity: a list with capacity 4 becomes 16 for Get(16) but stays 4
			// for Get(2).
			list.Capacity = Mathf.Max(capacity, list.Capacity);

			return list;
		}

		public static List<TElementType> GetCopy(List<TElementType> source)
		{
			// The list comes back already cleared by BeforeGet, so it holds exactly the source
			// elements.
			var list = pool.Get();
			list.AddRange(source);
			return list;
		}

		public static void Pool(List<TElementType> instance)
		{
			pool.Pool(instance);
		}


		private class InternalPool : AObjectPool<List<TElementType>>
		{
			public InternalPool(int capacity) : base(capacity) { }

			protected override void BeforePool(List<TElementType> instance)
			{
				base.BeforePool(instance);

				instance.Clear();
			}

			protected override void BeforeGet(List<TElementType> instance)
			{
				base.BeforeGet(instance);

				instance.Clear();
			}

			protected override List<TElementType> CreateInstance()
			{
				return new List<TElementType>();
			}
		}
	}
}
