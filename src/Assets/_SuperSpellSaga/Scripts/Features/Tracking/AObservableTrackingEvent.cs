/*
 * Tracking event whose handler receives an old and a new value.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking {
    public abstract class AObservableTrackingEvent<T> : ABaseTrackingEvent<T,T> {
        public abstract override void EventReceived(T oldValue, T newValue);
    }
}
