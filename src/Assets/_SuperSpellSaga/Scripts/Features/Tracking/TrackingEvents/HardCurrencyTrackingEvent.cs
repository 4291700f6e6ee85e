/*
 * Tracks hard currency changes as either received or consumed amounts. Equal values send nothing.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class HardCurrencyTrackingEvent : AObservableTrackingEvent<int> {

        public override void EventReceived(int oldValue, int newValue) {
            if (oldValue == newValue) {
                return;
            }
            // Example: 100 to 70 gives diff -30, so a consumed event with 30 is sent; metrics stay
            // positive either way.
            int diff = newValue - oldValue;
            if (diff > 0) {
                TrackingData trackingData = new TrackingData();
                trackingData.TrackingName = "HardCurrencyReceived";
                trackingData.Metrics.Add("HardCurrency",diff);
                Send(trackingData);
            }
            else {
                TrackingData trackingData = new TrackingData();
                trackingData.TrackingName = "HardCurrencyConsumed";
                trackingData.Metrics.Add("HardCurrency", -diff);
                Send(trackingData);
            }
        }
    }
}
