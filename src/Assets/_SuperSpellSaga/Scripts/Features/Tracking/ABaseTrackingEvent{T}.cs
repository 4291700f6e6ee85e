/*
 * Tracking event whose handler takes one typed argument.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking {

    public abstract class ABaseTrackingEvent<T> : ABaseTrackingEvent {
        public abstract void EventReceived(T t1);
    }
}
