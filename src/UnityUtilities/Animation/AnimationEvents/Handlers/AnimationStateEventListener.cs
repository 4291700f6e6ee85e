/*
 * Animator state listener that raises EventSignal when it is told about an event whose state hash
 * and event type both match the serialized stateName and stateEventTypes.
 */
using System;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace UnityUtilities.Animation.AnimationEvents.Handlers
{
    [Serializable]
    public class AnimationStateEventListener : MonoBehaviour, IAnimationStateEventListener
    {
        [SerializeField]
        private string stateName;

        [SerializeField]
        private EAnimatorStateEventTypes stateEventTypes;

        private int stateNameShortHash;

        public ISignal EventSignal
        {
            get { return eventSignal; }
        }

        private readonly Signal eventSignal = new Signal();

        private void Awake()
        {
            // Hashed once here, so changing stateName after Awake does not change which state
            // matches.
            stateNameShortHash = Animator.StringToHash(stateName);
        }

        private void OnDestroy()
        {
            eventSignal.ClearListeners();
        }

        void IAnimationStateEventListener.OnStateEventOccured(EAnimatorStateEventTypes stateEventType,
            int stateShortNameHash)
        {
            // Both values are compared with ==, so the event type must equal the configured value
            // exactly.
            if (stateNameShortHash == stateShortNameHash && stateEventTypes == stateEventType)
            {
                eventSignal.Dispatch();
            }
        }
    }
}
