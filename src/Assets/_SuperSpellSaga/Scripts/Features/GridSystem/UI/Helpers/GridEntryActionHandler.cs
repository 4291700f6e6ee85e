/*
 * Runs a grid entry's queued actions one after another in a coroutine, highest priority first.
 * EnqueueAction adds to the PriorityQueue and aborts the running action when the new one's
 * priority is equal or higher. It then starts ActionLoop if none is running and the object is
 * active. ActionLoop dequeues entries, runs each action's Execute as a nested coroutine, and
 * clears its own references when the queue empties. OnEnable restarts the loop for actions left
 * pending.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.api;
using UnityEngine;
using UnityUtilities.UI.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Helpers
{
    public class GridEntryActionHandler : MonoBehaviour, IRenderer<IGridEntry>
    {
        private readonly PriorityQueue<IEntryAction> actionQueue = new PriorityQueue<IEntryAction>();

        private Coroutine actionLoopCoroutine;
        /// <summary>
        /// The entry being executed has already left the queue, so only this reference can cancel
        /// it.
        /// </summary>
        private PriorityQueue<IEntryAction>.Entry runningAction;

        private void OnEnable()
        {
            if (!actionQueue.IsEmpty)
            {
                actionLoopCoroutine = StartCoroutine(ActionLoop());
            }
        }

        private void OnDisable()
        {
            // Clears the references so the next enable or enqueue starts a fresh loop instead of
            // treating the old one as still running.
            actionLoopCoroutine = null;
            runningAction = null;
        }

        public void SetData(IGridEntry data)
        {
            // Only pending actions are dropped; an action already running keeps going.
            actionQueue.Clear();
        }

        public void EnqueueAction(IEntryAction action, int priority)
        {
            actionQueue.Enqueue(action, priority);
            // Ties abort too. With a priority-2 action running, a new priority-2 action cancels
            // it, while a priority-1 action just waits in the queue.
            if (runningAction != null && runningAction.Priority <= priority)
            {
                GameUtilities.Communication.Registries.impl.GlobalContext.GetService<MatchLogger>().Log("Aborting running action: {0} because of the new action {1}", runningAction.Data, action);
                if (actionLoopCoroutine != null)
                {
                    StopCoroutine(actionLoopCoroutine);
                }
                runningAction.Data.CancelExecution();
                runningAction = null;
                actionLoopCoroutine = null;
            }

            // The loop is only started on an active object, since Unity cannot start coroutines on
            // an inactive one. OnEnable picks up anything queued in the meantime.
            if (actionLoopCoroutine == null && gameObject.activeInHierarchy)
            {
                actionLoopCoroutine = StartCoroutine(ActionLoop());
            }
        }

        private IEnumerator ActionLoop()
        {
            while (!actionQueue.IsEmpty)
            {
                runningAction = actionQueue.DequeueEntry();
                IEnumerator actionEnumerator = runningAction.Data.Execute();
                // A null enumerator is skipped, and the next action starts in the same frame.
                if (actionEnumerator != null)
                {
                    yield return StartCoroutine(actionEnumerator);
                }
            }

            runningAction = null;
            actionLoopCoroutine = null;
        }
    }
}
