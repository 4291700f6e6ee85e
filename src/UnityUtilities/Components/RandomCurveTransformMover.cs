/*
 * Moves a transform from a start to a target position along a bent path. Progress along the
 * straight line comes from timeCurve, and the sideways offset comes from one of normalCurves,
 * picked at random when each move starts. OnStartMove caches the direction, its perpendicular and
 * its length. UpdateMover then places the transform for each time value it is given and, depending
 * on rotationMode, turns the mover toward the target, turns it along its motion, or leaves it as
 * is. Scene gizmos show this transform's up axis and, while moving, the start and end points.
 */
using UnityEngine;

namespace UnityUtilities.Components
{
    public class RandomCurveTransformMover : ATransformMover
    {
        [SerializeField] private ERotationMode rotationMode = ERotationMode.NoUpdate;
        [SerializeField] private AnimationCurve timeCurve;
        [SerializeField] private AnimationCurve[] normalCurves;
        [SerializeField] private float normalScale = 1f;

        public float NormalScale
        {
            set { normalScale = value; }
            get { return normalScale; }
        }

        private Vector3 directionNormal;
        private Vector3 direction;
        private float distance;
        private AnimationCurve currentNormalCurve;

        protected override void OnStartMove()
        {
            base.OnStartMove();
            
            direction = targetPosition - startPosition;
            // This is the perpendicular in the XY plane, the direction rotated 90 degrees
            // counterclockwise, and the z component is ignored. A move purely along z gives a zero
            // vector, which Normalize leaves at zero, so there is no sideways offset.
            directionNormal = new Vector3(-direction.y, direction.x, 0f);
            directionNormal.Normalize();
            distance = direction.magnitude;
            // The integer Random.Range excludes its upper bound, so every element can be chosen;
            // the array needs at least one curve.
            currentNormalCurve = normalCurves[Random.Range(0, normalCurves.Length)];
        }

        protected override void UpdateMover(Transform mover, float time)
        {
            Vector3 previousPosition = GetTransformPosition();
            
            float directionTime = timeCurve.Evaluate(time);
            // The sideways offset scales with the move length, so one curve bends long and short
            // paths in proportion. For example, a curve value of 0.2 over a distance of 10 offsets
            // the mover 2 units, times normalScale.
            float normalTime = currentNormalCurve.Evaluate(time) * distance;
            Vector3 currentPosition = startPosition + direction * directionTime + directionNormal * normalTime * normalScale;
            
            SetTransformPosition(currentPosition);
            
            UpdateRotation(mover, previousPosition, currentPosition);
        }

        private void UpdateRotation(Transform mover, Vector3 previousPosition, Vector3 newPosition)
        {
            switch (rotationMode)
            {
                case ERotationMode.NoUpdate://do nothing
                    return;
                case ERotationMode.AlwaysTowardsTarget:
                    Vector3 lookTowardsTarget = targetPosition - newPosition;
                    // LookRotation needs a nonzero forward vector, so the rotation is kept once
                    // the mover reaches the target. The up hint is this component's up, not the
                    // mover's.
                    if (lookTowardsTarget != Vector3.zero)
                    {
                        mover.rotation = Quaternion.LookRotation(lookTowardsTarget, transform.up);
                    }
                    break;
                case ERotationMode.TowardsVelocity:
                    Vector3 velocity = newPosition - previousPosition;
                    // If the mover did not move this frame, its current rotation is kept.
                    if (velocity != Vector3.zero)
                    {
                        // Rotates the mover passed in.
                        mover.rotation = Quaternion.LookRotation(velocity, transform.up);
                    }
                    break;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, transform.position + transform.up * 10f);

            if (IsMoving)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(startPosition, targetPosition);
                Gizmos.DrawWireSphere(startPosition, 0.25f);
                Gizmos.DrawWireSphere(targetPosition, 0.25f);
            }
        }

        public enum ERotationMode
        {
            AlwaysTowardsTarget,
            TowardsVelocity,
            NoUpdate
        }
    }
}
