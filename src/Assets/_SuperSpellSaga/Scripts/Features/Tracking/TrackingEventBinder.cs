/*
 * Connects signals and observables to tracking events. Each overload pairs a signal of zero to
 * three arguments with a tracking event of the same arity and adds its EventReceived as a
 * listener. Observables pair with two-argument events of one type, which receive the old and new
 * values. AObservableTrackingEvent fits those overloads. Unbinding is offered only for
 * observables; signal bindings here have no matching removal.
 */
using Assets._SuperSpellSaga.Scripts.Features.Observable;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking {
    public class TrackingEventBinder {

        public static void Bind(UnityUtilities.Communication.Signals.impl.Signal signal, AEmptyTrackingEvent trackingEvent) {
            signal.AddListener(trackingEvent.EventReceived);
        }

        public static void Bind<T1>(UnityUtilities.Communication.Signals.impl.Signal<T1> signal, ABaseTrackingEvent<T1> trackingEvent) {
            signal.AddListener(trackingEvent.EventReceived);
        }

        public static void Bind<T1, T2>(UnityUtilities.Communication.Signals.impl.Signal<T1, T2> signal,
            ABaseTrackingEvent<T1, T2> trackingEvent) {
            signal.AddListener(trackingEvent.EventReceived);
        }

        public static void Bind<T1, T2, T3>(UnityUtilities.Communication.Signals.impl.Signal<T1, T2, T3> signal,
            ABaseTrackingEvent<T1, T2, T3> trackingEvent) {
            signal.AddListener(trackingEvent.EventReceived);
        }

        /// <summary>
        /// Takes ABaseTrackingEvent&lt;T,T&gt;, so both AObservableTrackingEvent subclasses and
        /// plain two-argument events of one type can be bound.
        /// </summary>
        public static void Bind<T>(IObservable<T> observable, ABaseTrackingEvent<T,T> trackingEvent) {
            observable.Subscribe(trackingEvent.EventReceived);
        }
        /// <summary>
        /// Pass the same observable and tracking event used in Bind.
        /// </summary>
        public static void Unbind<T>(IObservable<T> observable, ABaseTrackingEvent<T,T> trackingEvent) {
            observable.Unsubscribe(trackingEvent.EventReceived);
        }
    }
}
