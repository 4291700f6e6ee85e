// Stand-in for Unity IAP's product: its store data, the transaction that bought it and the store's
// receipt of that transaction. Billing answers unpaid in this build, so a bought product only comes
// from a test's own call to IAPBridge.Scripts.Store.IAPStore.SimulatePurchase.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductMetadata metadata, string transactionID, string receipt)
        {
            this.metadata = metadata;
            this.transactionID = transactionID;
            this.receipt = receipt;
        }

        public ProductMetadata metadata { get; }

        public string transactionID { get; }

        public string receipt { get; }
    }
}
