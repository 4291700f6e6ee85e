/*
 * Tracks map reward collection by the reward's condition type. NONE sends an instant reward event
 * keyed by RewardId. QUEST sends a quest reward event keyed by QuestId. Both events use the map
 * reward's Id. Null rewards and every other condition type send nothing.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class MapRewardCollectedTrackingEvent : ABaseTrackingEvent<MapReward, Reward> {
        public override void EventReceived(MapReward mapReward, Reward reward) {
            if (mapReward == null) {
                return;
            }
            // Reads RewardDefinition without a null check, so only the map reward itself is
            // guarded.
            switch (mapReward.RewardDefinition.ConditionType) {
                case EConditionType.NONE:
                    InstantRewardCollected(mapReward, reward);
                    break;
                case EConditionType.QUEST:
                    QuestRewardCollected(mapReward, reward);
                    break;
                default:
                    return;
            }
        }

        private void QuestRewardCollected(MapReward mapReward, Reward reward) {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "QuestRewardCollected";
            // Assigns a fresh dictionary before adding, so the event carries only this one
            // attribute.
            trackingData.Attributes = new System.Collections.Generic.Dictionary<string, string>();
            trackingData.Attributes.Add("QuestId", mapReward.Id);
            Send(trackingData);

        }

        private void InstantRewardCollected(MapReward mapReward, Reward reward) {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "InstantRewardCollected";
            // A fresh dictionary here too, holding only the RewardId attribute.
            trackingData.Attributes = new System.Collections.Generic.Dictionary<string, string>();
            trackingData.Attributes.Add("RewardId", mapReward.Id);
            Send(trackingData);
        }
    }
}
