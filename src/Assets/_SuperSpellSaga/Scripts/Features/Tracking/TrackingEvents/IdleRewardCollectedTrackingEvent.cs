/*
 * Sends a CollectedIdleReward event with no attributes on each collection. Neither the definition
 * nor the reward argument is read.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class IdleRewardCollectedTrackingEvent : ABaseTrackingEvent<IdleRewardDefinition, Reward> {
        public override void EventReceived(IdleRewardDefinition idleRewardDefinition, Reward reward) {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "CollectedIdleReward";
            Send(trackingData);
        }
    }
}
