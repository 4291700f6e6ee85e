/*
 * Sends a CollectedWinCountReward event with no attributes or metrics each time it fires. The
 * reward argument is not read.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class DWCRCollectedTrackingEvent : ABaseTrackingEvent<Reward> {
        public override void EventReceived(Reward reward) {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "CollectedWinCountReward";
            Send(trackingData);
        }
    }
}
