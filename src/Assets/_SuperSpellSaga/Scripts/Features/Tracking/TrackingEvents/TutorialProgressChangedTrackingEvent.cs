/*
 * Reports a changed tutorial progress value as a TutorialProgress event with only the new value as
 * the Progress attribute; equal old and new values send nothing, and the old value is never
 * recorded.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class TutorialProgressChangedTrackingEvent : AObservableTrackingEvent<int>
    {
        public override void EventReceived(int oldValue, int newValue)
        {
            if(oldValue==newValue)
            {
                return;
            }

            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "TutorialProgress";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("Progress", newValue.ToString());
            Send(trackingData);
        }
    }
}
