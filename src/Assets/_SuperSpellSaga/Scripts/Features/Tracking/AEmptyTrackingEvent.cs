/*
 * Tracking event whose handler takes no arguments.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking {

    public abstract class AEmptyTrackingEvent : ABaseTrackingEvent {
        public abstract void EventReceived();
    }
}
