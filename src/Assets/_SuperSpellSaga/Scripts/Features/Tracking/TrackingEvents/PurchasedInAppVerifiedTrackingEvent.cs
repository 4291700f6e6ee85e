/*
 * Builds the same attributes and Price metric as PurchasedInAppTrackingEvent but under the name
 * PurchasedInAppVerified, so trackers can register for either name separately.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using UnityEngine.Purchasing;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class PurchasedInAppVerifiedTrackingEvent: ABaseTrackingEvent<IAPData, Product, IIAPPackage>
    {
        public override void EventReceived(IAPData iapData, Product product, IIAPPackage shopPackage)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "PurchasedInAppVerified";

            // These Add calls rely on the constructor having created Attributes and Metrics; all
            // keys are distinct, so none of them throws for a duplicate key.
            trackingData.Attributes.Add("ProductId", shopPackage.ProductId);
            trackingData.Attributes.Add("FormattedPrice", shopPackage.Price);
            trackingData.Attributes.Add("Currency", product.metadata.isoCurrencyCode);
            trackingData.Attributes.Add("TransactionId", product.transactionID);

            trackingData.Attributes.Add("Store", iapData.Store);
            trackingData.Attributes.Add("Payload", iapData.Payload);

            trackingData.Metrics.Add("Price", (float)product.metadata.localizedPrice);

            Send(trackingData);
        }
    }
}
