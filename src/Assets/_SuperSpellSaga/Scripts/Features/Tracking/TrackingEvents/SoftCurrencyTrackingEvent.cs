/*
 * Turns a soft-currency change from an old to a new value into a Received or Consumed event
 * holding the positive size of the change; unchanged values send nothing.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class SoftCurrencyTrackingEvent : AObservableTrackingEvent<int>
    {
        public override void EventReceived(int oldValue, int newValue)
        {
            if(oldValue==newValue)
            {
                return;
            }

            // Example: 150 to 120 gives change -30, so SoftCurrencyConsumed is sent with
            // SoftCurrency 30; 120 to 150 sends SoftCurrencyReceived with 30.
            int change = newValue - oldValue;

            if(change>0)
            {
                TrackingData trackingData = new TrackingData();
                trackingData.TrackingName = "SoftCurrencyReceived";
                trackingData.Metrics.Add("SoftCurrency", change);
                Send(trackingData);
            }
            else
            {
                TrackingData trackingData = new TrackingData();
                trackingData.TrackingName = "SoftCurrencyConsumed";
                trackingData.Metrics.Add("SoftCurrency", -change);
                Send(trackingData);
            }
        }
    }
}
