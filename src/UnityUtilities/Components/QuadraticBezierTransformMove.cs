/*
 * Moves the target using VectorBezier.Quadratic with the start point, a control point and the end
 * point, where the control point is computed once at the start of each move.
 */
using UnityEngine;
using UnityUtilities.Math;

namespace UnityUtilities.Components
{
    public class QuadraticBezierTransformMove : ATransformMover
    {
        [SerializeField] private Vector3 tangentOffsetFromCurveCenter = default;
        private Vector3 tangent;

        protected override void UpdateMover( Transform mover, float time )
        {
            var position = VectorBezier.Quadratic( startPosition, tangent, targetPosition, time );
            SetTransformPosition( position );
        }

        /// <summary>
        /// Runs after StartMove has stored the new start and end points, so the control point
        /// follows each move's own endpoints.
        /// </summary>
        protected override void OnStartMove()
        {
            tangent = GetTangent();
        }

        /// <summary>
        /// The control point is the midpoint plus the serialized offset. For example, a start of
        /// (0,0,0), an end of (4,0,0) and an offset of (0,2,0) give (2,2,0).
        /// </summary>
        protected virtual Vector3 GetTangent()
        {
            var direction = targetPosition - startPosition;
            var center = startPosition + direction * 0.5f;
            var tangent = center + tangentOffsetFromCurveCenter;
            return tangent;
        }
    }
}
