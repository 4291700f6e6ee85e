/*
 * Declares a disposable pool of reusable instances with a capacity and a count held: FillPool
 * stocks it, Get hands an instance out, Pool takes one or many back, and Clear empties it.
 */
using System;
using System.Collections.Generic;

namespace Assets.GameToolBox.GameUtilities.Pooling.api
{
	/// <summary>
	/// Keeps idle instances of <typeparamref name="TObjectType"/> for reuse.
	/// </summary>
	public interface IObjectPool<TObjectType> : IDisposable
	{
		int Capacity { get; }

		int PooledCount { get; }

		bool HasPoolCapacity { get; }

		void FillPool();

		void FillPool(int instanceAmount);

		TObjectType Get();

		void Pool(TObjectType instance);

		void Pool(IEnumerable<TObjectType> instances);

		void Clear();

		void SetCapacity(int capacity);
	}
}
