/*
 * Action step that moves a transform between two positions over a fixed duration using an
 * ATransformMover. It yields the mover's enumerator, so the step lasts as long as the move does.
 * The protected constructor is reached through two factories: one takes the duration as given, the
 * other derives it from a speed.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using UnityEngine;
using UnityUtilities.Components;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class MoveActionStep : IActionStep
    {
        private readonly ATransformMover mover;
        private readonly Transform target;
        private readonly Vector3 startPosition;
        private readonly Vector3 targetPosition;
        private readonly float duration;

        protected MoveActionStep(ATransformMover mover, Transform target, Vector3 startPosition,
            Vector3 targetPosition, float duration)
        {
            this.mover = mover;
            this.target = target;
            this.startPosition = startPosition;
            this.targetPosition = targetPosition;
            this.duration = duration;
        }

        public static MoveActionStep CreateWithSpeed(ATransformMover mover, Transform target, Vector3 start, 
            Vector3 end, float speed)
        {
            float distance = Vector3.Distance(start, end);
            // Duration is distance divided by speed. For example, moving from (0,0,0) to (0,3,4)
            // covers 5 units, so at speed 2 it takes 2.5. A speed of zero gives an infinite or NaN
            // duration.
            float duration = distance / speed;
            
            return new MoveActionStep(mover, target, start, end, duration);
        }

        public static MoveActionStep CreateWithDuration(ATransformMover mover, Transform target, Vector3 start, 
            Vector3 end, float duration)
        {
            return new MoveActionStep(mover, target, start, end, duration);
        }

        public IEnumerator Execute()
        {
            yield return mover.StartMove(target, startPosition, targetPosition, duration);
        }

        public void CancelExecution()
        {
            // Cancelling delegates to the mover's StopMove, which matters because the mover may be
            // shared across runs of its component.
            mover.StopMove();
        }
    }
}
