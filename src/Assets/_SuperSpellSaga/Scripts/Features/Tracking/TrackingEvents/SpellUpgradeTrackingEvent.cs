/*
 * Reports a finished spell upgrade with the spell slot definition id as SpellId and the spell's
 * level as the Level metric; a null spell is ignored.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class SpellUpgradeTrackingEvent: ABaseTrackingEvent<SpellVO>
    {
        public override void EventReceived(SpellVO spell)
        {
            if (spell == null)
            {
                return;
            }

            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "SpellUpgrade";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("SpellId", spell.SpellSlotDefinitionId.GetDecrypted().ToString());

            trackingData.Metrics = new Dictionary<string, float>();
            // Level is cast to int and then widened to float for the metric dictionary.
            trackingData.Metrics.Add("Level",(int)spell.Level);

            Send(trackingData);
        }
    }
}
