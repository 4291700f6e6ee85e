/*
 * A state machine behaviour placed on animator states that forwards each enter and exit of its
 * state to every component on the animator's GameObject implementing IAnimationStateEventListener,
 * such as AnimatorEventDispatcher. The listener components are looked up again on every event, so
 * components added or removed at runtime are picked up with no registration step.
 */
using System.Collections.Generic;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace UnityUtilities.Animation.AnimationEvents.StateMachineBehaviours
{
    public class StateEventDispatcher : StateMachineBehaviour
    {
        public float NormalizedTime { get; private set; }

        /// <summary>
        /// A reused buffer: GetComponents refills it on each call, so no new list is built per
        /// event.
        /// </summary>
        private List<IAnimationStateEventListener> listenerList;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
            AnimatorControllerPlayable controller)
        {
            // Passes the short name hash, the same key that AnimatorEventDispatcher and the wait
            // instructions compare against.
            DispatchEvent(animator, EAnimatorStateEventTypes.StateEntered, stateInfo.shortNameHash);

            base.OnStateEnter(animator, stateInfo, layerIndex, controller);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
            AnimatorControllerPlayable controller)
        {
            DispatchEvent(animator, EAnimatorStateEventTypes.StateLeft, stateInfo.shortNameHash);

            base.OnStateExit(animator, stateInfo, layerIndex, controller);
        }

        private void DispatchEvent(Animator animator, EAnimatorStateEventTypes stateEventType, int shortNameHash)
        {
            if (listenerList == null)
                listenerList = new List<IAnimationStateEventListener>();

            animator.GetComponents<IAnimationStateEventListener>(listenerList);
            foreach (var eventListener in listenerList)
            {
                eventListener.OnStateEventOccured(stateEventType, shortNameHash);
            }
        }
    }
}
