/*
 * Tracks shop purchases, but only for packages that are ShopPackageDefinition instances; any other
 * package type is ignored. The event carries the package id as an attribute and the package cost,
 * converted to float, as a metric.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class BoughtShopPackageTrackingEvent : ABaseTrackingEvent<IShopPackage, Reward> {
        public override void EventReceived(IShopPackage shopPackage, Reward reward) {
            // The `as` cast yields null for any other IShopPackage, which the guard below skips.
            ShopPackageDefinition shopPackageDefinition = shopPackage as ShopPackageDefinition;
            if (shopPackageDefinition == null) {
                return;
            }

            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "BoughtPackage";
            trackingData.Attributes.Add("PackageId", shopPackageDefinition.Id.ToString());

            trackingData.Metrics.Add("H2-Spent", (float) shopPackageDefinition.CostAsInt);

            Send(trackingData);
        }
    }
}
