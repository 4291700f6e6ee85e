/*
 * Tracks hero rune changes in the same way as hard currency, sending a received or consumed event.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class HeroRunesChangedTrackingEvent : AObservableTrackingEvent<int> {

        public override void EventReceived(int oldValue, int newValue) {
            if (oldValue == newValue) {
                return;
            }
            // Example: 5 to 12 gives diff 7, sent as HeroRunesReceived with 7; a decrease sends
            // the negated diff as consumed.
            int diff = newValue - oldValue;
            if (diff > 0) {
                TrackingData trackingData = new TrackingData();
                trackingData.TrackingName = "HeroRunesReceived";
                trackingData.Metrics.Add("HeroRunes", diff);
                Send(trackingData);
            }
            else {
                TrackingData trackingData = new TrackingData();
                trackingData.TrackingName = "HeroRunesConsumed";
                trackingData.Metrics.Add("HeroRunes", -diff);
                Send(trackingData);
            }
        }
    }
}
