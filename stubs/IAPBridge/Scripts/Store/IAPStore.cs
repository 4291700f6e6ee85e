// Stand-in for the in-app store bridge (billing): nothing in the game can pay in this build. The
// store sells every product it is asked to load, and a purchase answers on a later frame that the
// payment was declined. SimulatePurchase is the hook for tests alone: it makes the next purchase of
// one product complete, as a store would after a paid purchase, with a receipt in the store's form
// (the purchase's data and its signature). Nothing in the game or its start calls it.
namespace IAPBridge.Scripts.Store
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using UnityEngine.Purchasing;

    public static class IAPStore
    {
        /// <summary>
        /// The store's name, as it is reported with a purchase.
        /// </summary>
        public const string StoreName = "GooglePlay";

        private static readonly Dictionary<string, Product> simulatedPurchases = new Dictionary<string, Product>();

        /// <summary>
        /// Loads the store's data of the products; on a later frame, answers with the ids of those
        /// it sells (all of them).
        /// </summary>
        public static void LoadProducts(List<string> productIds, Action<List<string>> loaded)
        {
            var sold = new List<string>(productIds);
            UnityEngine.StandIn.Host.RunNextFrame(() => loaded(sold));
        }

        /// <summary>
        /// Buys the product; on a later frame, answers with the bought product, or with why the
        /// purchase failed: the payment is declined unless a test has simulated this purchase.
        /// </summary>
        public static void PurchaseProduct(string productId, Action<Product> purchased, Action<string> failed)
        {
            Product product;
            if (simulatedPurchases.TryGetValue(productId, out product))
            {
                simulatedPurchases.Remove(productId);
                UnityEngine.StandIn.Host.RunNextFrame(() => purchased(product));
                return;
            }

            var reason = string.Format("The payment for {0} was declined: billing is not available in this build.", productId);
            UnityEngine.StandIn.Host.RunNextFrame(() => failed(reason));
        }

        /// <summary>
        /// For tests only: the next purchase of the product completes at the given price, with a
        /// new transaction id and a receipt holding the purchase's data ("json") and an empty
        /// signature.
        /// </summary>
        public static void SimulatePurchase(string productId, decimal localizedPrice, string isoCurrencyCode)
        {
            var metadata = new ProductMetadata(localizedPrice, isoCurrencyCode);
            var transactionId = Guid.NewGuid().ToString("N");
            var purchase = new JObject { { "orderId", transactionId }, { "productId", productId }, { "purchaseToken", transactionId } };
            var receipt = new JObject { { "json", purchase.ToString(Formatting.None) }, { "signature", string.Empty } };
            simulatedPurchases[productId] = new Product(metadata, transactionId, receipt.ToString(Formatting.None));
        }
    }
}
