// Stand-in for Unity IAP's product: its store data and the transaction that bought it.
// Billing answers unpaid in this build, so a bought product only comes from a test's own call to
// IAPBridge.Scripts.Store.StandInStore.SimulatePurchase.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductMetadata metadata, string transactionID)
        {
            this.metadata = metadata;
            this.transactionID = transactionID;
        }

        public ProductMetadata metadata { get; }

        public string transactionID { get; }
    }
}
