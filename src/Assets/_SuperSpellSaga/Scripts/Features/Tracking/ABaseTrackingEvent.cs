/*
 * Root of the tracking events. Send forwards a filled TrackingData to the globally registered
 * TrackingService. Subclasses build that data in their EventReceived handlers.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking {

    public abstract class ABaseTrackingEvent {

        protected ABaseTrackingEvent() {
        }

        public void Send(TrackingData trackingData) {
            GameUtilities.Communication.Registries.impl.GlobalContext.GetService<TrackingService>().SendTrackingData(trackingData);
        }
    }
}
