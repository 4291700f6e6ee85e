/*
 * Sends a QuestStarted event whose only attribute, QuestId, is the id of the map reward's
 * definition, converted with ToString.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class QuestStartedTrackingEvent : ABaseTrackingEvent<MapReward>
    {
        public override void EventReceived(MapReward quest)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "QuestStarted";
            // Replacing the constructor's empty dictionary changes nothing here, since the new one
            // is also empty.
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("QuestId", quest.RewardDefinition.Id.ToString());

            Send(trackingData);
        }
    }
}
