/*
 * Sends a CollectedHeroKeys event with no attributes each time it fires.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class KeysCollectedTrackingEvent : AEmptyTrackingEvent {

        public override void EventReceived() {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "CollectedHeroKeys";
            Send(trackingData);
        }
    }
}
