/*
 * Gives each type T one static pool, a SimplePool of capacity 10 unless OverridePool swaps in
 * another, reached through static Get and Pool calls.
 */
namespace Assets.GameToolBox.GameUtilities.Pooling.impl
{
	public static class GlobalPool<T>
		where T : new()
	{
		private static AObjectPool<T> pool;


		static GlobalPool()
		{
			pool = new SimplePool<T>(10);
		}

		public static void OverridePool(AObjectPool<T> objectPool)
		{
			// Only later calls use the new pool; instances held by the previous one stay there.
			pool = objectPool;
		}

		public static void SetPoolCapacity(int poolSize)
		{
			pool.SetCapacity(poolSize);
		}

		public static T Get()
		{
			return pool.Get();
		}

		public static void Pool(T instance)
		{
			pool.Pool(instance);
		}
	}
}
