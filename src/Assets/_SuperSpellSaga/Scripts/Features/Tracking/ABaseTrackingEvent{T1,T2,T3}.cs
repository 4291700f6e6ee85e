/*
 * Tracking event whose handler takes three typed arguments.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking {
    public abstract class ABaseTrackingEvent<T1, T2, T3> : ABaseTrackingEvent {
        public abstract void EventReceived(T1 t1, T2 t2, T3 t3);
    }
}
