// Stand-in for the in-app store bridge (billing): nothing in the game can pay in this build.
// SimulatePurchase is the hook for tests alone: it makes the product that a store would hand
// over after a completed purchase. Nothing in the game or its start calls it.
namespace IAPBridge.Scripts.Store
{
    using System;
    using UnityEngine.Purchasing;

    public static class StandInStore
    {
        /// <summary>
        /// For tests only: a product bought at the given price, with a new transaction id.
        /// </summary>
        public static Product SimulatePurchase(decimal localizedPrice, string isoCurrencyCode)
        {
            var metadata = new ProductMetadata(localizedPrice, isoCurrencyCode);
            return new Product(metadata, Guid.NewGuid().ToString("N"));
        }
    }
}
