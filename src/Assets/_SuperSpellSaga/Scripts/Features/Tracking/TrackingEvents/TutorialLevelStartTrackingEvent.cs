/*
 * Sends TutorialLevelStart with the level's LevelIndex as a string attribute; it shares the
 * LevelIndex key with TutorialLevelFinish, so a tracker can match a start to its finish by that
 * value.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class TutorialLevelStartTrackingEvent : ABaseTrackingEvent<TutorialLevelDefinition>
    {
        public override void EventReceived( TutorialLevelDefinition tutorialLevelDefinition)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "TutorialLevelStart";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("LevelIndex", tutorialLevelDefinition.LevelIndex.ToString());

            Send(trackingData);
        }
    }
}
