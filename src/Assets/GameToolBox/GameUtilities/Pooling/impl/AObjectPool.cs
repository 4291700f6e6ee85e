/*
 * Keeps a queue of idle instances of one type, bounded by Capacity, handing them out through Get
 * and taking them back through Pool. Subclasses supply CreateInstance and may override the hooks:
 * BeforeGet runs on each instance handed out, BeforePool on each valid instance returned, and
 * DisposeInstance on instances dropped because the queue is full or capacity shrank. Get creates a
 * new instance when the queue is empty, so Capacity limits only how many idle instances are kept,
 * not how many exist.
 */
using System;
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public abstract class AObjectPool<TObjectType> : IObjectPool<TObjectType>
	{
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AObjectPool<TObjectType>));

		private readonly Queue<TObjectType> pool;
		private readonly bool isPoolable;


		protected AObjectPool(int capacity)
		{
			this.Capacity = capacity;
			pool = new Queue<TObjectType>(capacity);

			// Checked once per pool, so BeforePool can skip the cast for types that don't
			// implement IPoolable.
			isPoolable = typeof(IPoolable).IsAssignableFrom(typeof(TObjectType));
		}

		public int Capacity { get; private set; }
		public int PooledCount { get { return pool.Count; } }
		public bool HasPoolCapacity { get { return PooledCount < Capacity; } }

		public void Dispose()
		{
			foreach (var instance in pool)
			{
				DisposeInstance(instance);
			}
			pool.Clear();
		}

		public void FillPool()
		{
			FillPool(Capacity);
		}

		/// <summary>
		/// Fills the pool with new instances until it contains <c>amount</c> or <c>capacity</c> values.
		/// </summary>
		/// <param name="instanceAmount"></param>
		public void FillPool(int instanceAmount)
		{
			if (instanceAmount > Capacity)
			{
				SetCapacity(instanceAmount);
			}
			// Counts instances already pooled: with capacity 10 and 3 pooled, FillPool(15) raises
			// capacity to 15 and creates 12, while FillPool(2) creates none.
			var diff = Math.Max(0, instanceAmount - PooledCount);
			for (var i = 0; i < diff; ++i)
			{
				Pool(CreateInstance());
			}
		}

		public TObjectType Get()
		{
			TObjectType instance;
			if (pool.Count > 0)
			{
				instance = pool.Dequeue();
			}
			else
			{
				instance = CreateInstance();
			}

			// When the dequeued or created instance is null, the queue is emptied without
			// disposing and CreateInstance is retried once; a second null goes back to the caller
			// without BeforeGet.
			if (instance == null)
			{
				LOGGER.LogError("Instance is null! ObjectType: {0}", typeof(TObjectType));
				LOGGER.LogWarning("Being a good Poolboy! Cleaning Pool!");

				Clear();
				instance = CreateInstance();
				if (instance == null)
				{
					return instance;
				}
			}

			BeforeGet(instance);
			return instance;
		}
		protected abstract TObjectType CreateInstance();

		public void Pool(TObjectType instance)
		{
			if (IsValidInstance(instance))
			{
				// The hook runs before the capacity check, so an instance that is then disposed
				// still gets it.
				BeforePool(instance);
				if (HasPoolCapacity)
				{
					pool.Enqueue(instance);
				}
				else
				{
					DisposeInstance(instance);
				}
			}
			else
			{
				Debug.LogWarning("The pooled element is null!");
			}
		}

		public void Pool(IEnumerable<TObjectType> instances)
		{
			foreach (var instance in instances)
			{
				Pool(instance);
			}
		}

		public void Clear()
		{
			pool.Clear();
		}

		public void SetCapacity(int capacity)
		{
			if (capacity < Capacity)
			{
				while (pool.Count > capacity)
				{
					var instance = pool.Dequeue();
					DisposeInstance(instance);
				}
			}

			Capacity = capacity;
		}

		protected virtual void DisposeInstance(TObjectType instance)
		{
			var disposable = instance as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		protected virtual void BeforeGet(TObjectType instance)
		{ }

		protected virtual void BeforePool(TObjectType instance)
		{
			if (isPoolable)
			{
				var poolable = (IPoolable) instance;
				poolable.BeforePool();
			}
		}

		protected virtual bool IsValidInstance(TObjectType instance)
		{
			return instance != null;
		}
	}
}
