/*
 * Reports a store purchase as PurchasedInApp, combining the shop package's id and formatted price,
 * the Unity IAP product's currency code and transaction id, and the store and payload from
 * IAPData.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using UnityEngine.Purchasing;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class PurchasedInAppTrackingEvent : ABaseTrackingEvent<IAPData, Product, IIAPPackage>
    {
        public override void EventReceived(IAPData iapData, Product product, IIAPPackage shopPackage)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "PurchasedInApp";

            trackingData.Attributes.Add("ProductId", shopPackage.ProductId);
            trackingData.Attributes.Add("FormattedPrice", shopPackage.Price);
            trackingData.Attributes.Add("Currency", product.metadata.isoCurrencyCode);
            trackingData.Attributes.Add("TransactionId", product.transactionID);

            trackingData.Attributes.Add("Store", iapData.Store);
            trackingData.Attributes.Add("Payload", iapData.Payload);

            // localizedPrice is a decimal in Unity IAP, so the cast to float may lose precision in
            // the numeric Price metric.
            trackingData.Metrics.Add("Price", (float)product.metadata.localizedPrice);

            Send(trackingData);
        }
    }
}
