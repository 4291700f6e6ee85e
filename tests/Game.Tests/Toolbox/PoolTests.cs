/*
 * Checks PrefabPool's cycle: Get returns an active copy of a prefab, and pooling that copy
 * deactivates it, calls BeforePool and stores it. The next Get hands the same instance back.
 * Dispose clears the static pool before resetting the host so pooled instances don't carry into
 * the next test.
 */
using System;
using Assets.GameToolBox.GameUtilities.Pooling.api;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Toolbox
{
    /// <summary>
    /// The engine stand-in keeps its objects in static state, so engine tests share one collection.
    /// </summary>
    [Collection("Engine")]
    public class PoolTests : IDisposable
    {
        public class Coin : MonoBehaviour, IPoolable
        {
            /// <summary>
            /// Counts BeforePool calls so the test can see that the hook ran once per pooling.
            /// </summary>
            public int TimesPooled;

            public void BeforePool()
            {
                TimesPooled++;
            }
        }

        public PoolTests()
        {
            Host.Reset();
        }

        public void Dispose()
        {
            PrefabPool.Clear();
            Host.Reset();
        }

        [Fact]
        public void PrefabPoolHandsOutACopyTakesItBackAndHandsItOutAgain()
        {
            var prefab = Host.NewPrefab("Coin").AddComponent<Coin>();

            var coin = PrefabPool.Get(prefab);
            Assert.NotSame(prefab, coin);
            Assert.True(coin.gameObject.activeSelf);

            // The test never adds a PoolableComponent itself, yet the copy from Get carries one.
            coin.GetComponent<PoolableComponent>().Pool();
            Assert.False(coin.gameObject.activeSelf);
            Assert.Equal(1, coin.TimesPooled);
            // Counts are kept per prefab GameObject, so the prefab's gameObject is the key here.
            Assert.Equal(1, PrefabPool.GetPooledInstanceCount(prefab.gameObject));

            var again = PrefabPool.Get(prefab);
            // The stored instance is reused rather than copied again, and the pool is empty
            // afterwards.
            Assert.Same(coin, again);
            Assert.True(again.gameObject.activeSelf);
            Assert.Equal(0, PrefabPool.GetPooledInstanceCount(prefab.gameObject));
        }
    }
}
