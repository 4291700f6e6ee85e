/*
 * Action step that suspends a coroutine until an AnimatorEventDispatcher reports a given event
 * type for a given animator state hash. Execute subscribes, polls a flag once per frame, and
 * unsubscribes when the matching event clears the flag. CancelExecution only removes the listener,
 * so stopping the coroutine is left to the caller.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using UnityUtilities.Animation.AnimationEvents;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class WaitForAnimationStateActionStep : IActionStep
    {
        private readonly AnimatorEventDispatcher eventDispatcher;
        private readonly EAnimatorStateEventTypes eventType;
        private readonly int stateNameHash;

        private bool waitingForAnimationFinish;

        public WaitForAnimationStateActionStep(AnimatorEventDispatcher eventDispatcher, EAnimatorStateEventTypes eventType, int stateNameHash)
        {
            this.eventDispatcher = eventDispatcher;
            this.eventType = eventType;
            this.stateNameHash = stateNameHash;
            waitingForAnimationFinish = false;
        }

        public IEnumerator Execute()
        {
            // The flag is reset on each run, so the step can be executed again. Only events raised
            // after this subscription can end the wait.
            waitingForAnimationFinish = true;
            eventDispatcher.StateUpdatedSignal.AddListener(OnAnimationStateUpdated);
            while (waitingForAnimationFinish)
            {
                yield return null;
            }
            eventDispatcher.StateUpdatedSignal.RemoveListener(OnAnimationStateUpdated);
        }

        private void OnAnimationStateUpdated(EAnimatorStateEventTypes eventType, int stateNameHash)
        {
            // The parameters shadow the fields, hence the this prefix. Both the event type and the
            // state hash must match; other states and event kinds are ignored.
            if (this.eventType == eventType && this.stateNameHash == stateNameHash)
            {
                waitingForAnimationFinish = false;
            }
        }

        public void CancelExecution()
        {
            eventDispatcher.StateUpdatedSignal.RemoveListener(OnAnimationStateUpdated);
        }
    }
}
