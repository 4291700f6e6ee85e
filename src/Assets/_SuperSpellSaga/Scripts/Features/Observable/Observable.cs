/*
 * Wraps a single value and tells subscribers the old and new value each time it is assigned. The
 * Value setter passes (old, new) to the Action<T, T> callbacks registered through Subscribe, and
 * equality and hashing follow the wrapped value.
 */
using System;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Observable
{
    public class Observable<T> : IObservable<T>
    {
        private T value = default(T);
        private readonly Signal<T, T> listeners = new Signal<T, T>();

        public Observable()
        {
        }

        public T Value
        {
            get { return value; }
            set
            {
                // The old value is read before assignment so listeners get it first; every set
                // dispatches, even an unchanged one, so setting 5 over 5 still calls listeners
                // with (5, 5).
                T _oldValue = this.value;
                this.value = value;
                listeners.Dispatch(_oldValue, this.value);
            }
        }

        public void Subscribe(Action<T, T> listener)
        {
            listeners.AddListener(listener);
        }

        public void Unsubscribe(Action<T, T> listener)
        {
            listeners.RemoveListener(listener);
        }

        /// <summary>
        /// With a null Value this falls back to reference identity; otherwise another
        /// Observable&lt;T&gt; is compared by its Value, and any other object is compared directly
        /// with Value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Value == null)
            {
                return base.Equals(obj);
            }

            if (obj is Observable<T>)
            {
                var other = obj as Observable<T>;
                return Value.Equals(other.Value);
            }

            return Value.Equals(obj);
        }

        /// <summary>
        /// The hash follows Value, so it changes whenever Value is reassigned.
        /// </summary>
        public override int GetHashCode()
        {
            if (Value == null)
            {
                return base.GetHashCode();
            }

            return Value.GetHashCode();
        }
    }
}
