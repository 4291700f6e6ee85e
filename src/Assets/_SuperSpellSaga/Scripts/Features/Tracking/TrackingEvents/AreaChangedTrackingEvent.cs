/*
 * Tracks movement between areas. On a real change it sends an AreaFinish event for the old area
 * and then an AreaStart event for the new one. Each event carries the area name looked up in the
 * game database.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tracking;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.Assertions;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents {
    public class AreaChangedTrackingEvent : ABaseTrackingEvent<int, int> {
        public override void EventReceived(int oldValue, int newValue) {
            // Equal old and new values send nothing.
            if (oldValue == newValue) {
                return;
            }
            GameDatabase database = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            // Finish is sent before start, so the old area closes before the new one opens.
            OnAreaFinish(oldValue, database);
            OnAreaStart(newValue, database);
        }

        private void OnAreaStart(int areaId, GameDatabase database) {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "AreaStart";
            trackingData.Attributes.Add("Area", database.GetAreaDefinition(areaId).AreaName);
            
            Send(trackingData);
        }


        private void OnAreaFinish(int areaId, GameDatabase database) {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "AreaFinish";
            trackingData.Attributes.Add("Area", database.GetAreaDefinition(areaId).AreaName);
            Send(trackingData);
        }
    }
}
