/*
 * Receives state enter and leave notifications for the animator on this GameObject and passes them
 * on two ways. A signal reports every event along with its state hash, and separate callbacks can
 * be registered for one specific state hash and event kind. The component also remembers the hash
 * of the most recently entered state, which reads -1 before any entry and after the component is
 * disabled. Callbacks are grouped per state hash in a lazily created dictionary, and each entry
 * keeps one list for enter events and one for every other event type.
 */
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;
using System.Collections.Generic;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;
using UnityEngine.Serialization;

namespace UnityUtilities.Animation.AnimationEvents
{
    public class AnimatorEventDispatcher : MonoBehaviour, IAnimationStateEventListener
    {
        private readonly Signal< EAnimatorStateEventTypes, int > stateUpdatedSignal = new Signal< EAnimatorStateEventTypes, int >();
        /// <summary>
        /// Keyed by the state's short name hash, and created on the first AddListener so that a
        /// dispatcher with no callbacks allocates nothing.
        /// </summary>
        private Dictionary<int, Listener> listeners;

		/// <summary>
		/// Contains the current animator state identified by the state name' hash.
		/// </summary>
        public int CurrentAnimatorStateHash => currentAnimatorStateHash;
		public ISignal<EAnimatorStateEventTypes, int> StateUpdatedSignal => stateUpdatedSignal;
		/// <summary>
		/// -1 means no known state, and only StateEntered events change this value; leave events
		/// never do.
		/// </summary>
		private int currentAnimatorStateHash = -1;

        private void OnDisable()
        {
            // Cleared so that after re-enabling, the component reports no state until the next
            // enter event.
            currentAnimatorStateHash = -1;
        }

        /// <summary>
        /// Adding the same callback twice stores it twice, so it then runs twice per event.
        /// </summary>
        public void AddListener(EAnimatorStateEventTypes eventType, int stateNameHash, System.Action callback)
        {
            if (listeners == null)
            {
                listeners = new Dictionary<int, Listener>();
            }

            if (!listeners.TryGetValue(stateNameHash, out Listener listener))
            {
                listener = new Listener();
                listeners.Add(stateNameHash, listener);
            }

            listener.AddListener(eventType, callback);
        }

        /// <summary>
        /// Does nothing when there is no dictionary or no entry for the hash. Only one occurrence
        /// of the callback is removed, and the per-hash entry stays in place even when its lists
        /// become empty.
        /// </summary>
        public void RemoveListener(EAnimatorStateEventTypes eventType, int stateNameHash, System.Action callback)
        {
            if (listeners != null && listeners.TryGetValue(stateNameHash, out Listener listener))
            {
                listener.RemoveListener(eventType, callback);
            }
        }

        /// <summary>
        /// The order matters here: the current hash is updated before the signal and the callbacks
        /// run, so handlers that read CurrentAnimatorStateHash during an enter event already see
        /// the new state.
        /// </summary>
        void IAnimationStateEventListener.OnStateEventOccured(EAnimatorStateEventTypes stateEventTypes, int stateNameHash)
        {
            if (stateEventTypes == EAnimatorStateEventTypes.StateEntered)
            {
                currentAnimatorStateHash = stateNameHash;
            }

            stateUpdatedSignal.Dispatch(stateEventTypes, stateNameHash);
            
            if (listeners != null && listeners.TryGetValue(stateNameHash, out Listener listener))
            {
                listener.Dispatch(stateEventTypes);
            }
        }

        /// <summary>
        /// Holds the callbacks for a single state hash, and each list is created only when a
        /// callback is first added for that event kind.
        /// </summary>
        private class Listener
        {
            private List<System.Action> EnterListeners;
            private List<System.Action> ExitListeners;

            public void AddListener( EAnimatorStateEventTypes eventType, System.Action listener )
            {
                var listenerList = GetListenerList( eventType, true );
                listenerList.Add( listener );
            }

            public void RemoveListener( EAnimatorStateEventTypes eventType, System.Action listener )
            {
                var listenerList = GetListenerList( eventType, false );
                listenerList?.Remove( listener );
            }

            public void Dispatch( EAnimatorStateEventTypes eventType )
            {
                var listenerList = GetListenerList( eventType, false );

                if( listenerList == null )
                {
                    return;
                }

                foreach( var listener in listenerList )
                {
                    listener();
                }
            }

            /// <summary>
            /// StateEntered maps to EnterListeners, and every other event type falls through to
            /// ExitListeners. When instantiateIfNull is false this may return null, which both
            /// RemoveListener and Dispatch treat as nothing to do.
            /// </summary>
            private List<System.Action> GetListenerList( EAnimatorStateEventTypes eventType, bool instantiateIfNull )
            {
                if( eventType == EAnimatorStateEventTypes.StateEntered )
                {
                    if( EnterListeners == null && instantiateIfNull )
                    {
                        EnterListeners = new List<System.Action>();
                    }
                    
                    return EnterListeners;
                }

                if( ExitListeners == null && instantiateIfNull )
                {
                    ExitListeners = new List<System.Action>();
                }
                
                return ExitListeners;
            }
        }
    }
}
