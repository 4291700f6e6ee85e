/*
 * Sends TutorialLevelFinish with the tutorial level's LevelIndex as a string attribute, e.g. index
 * 2 gives LevelIndex "2"; it pairs with TutorialLevelStart, which uses the same key.
 */
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class TutorialLevelFinishTrackingEvent : ABaseTrackingEvent<TutorialLevelDefinition>
    {
        public override void EventReceived(TutorialLevelDefinition tutorialLevelDefinition)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "TutorialLevelFinish";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("LevelIndex", tutorialLevelDefinition.LevelIndex.ToString());

            Send(trackingData);
        }
    }
}
