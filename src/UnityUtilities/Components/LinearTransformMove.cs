/*
 * Places the target at each step using VectorBezier.Linear of the stored start and end points at
 * the given progress.
 */
using UnityEngine;
using UnityUtilities.Math;

namespace UnityUtilities.Components
{
    public class LinearTransformMove : ATransformMover
    {
        protected override void UpdateMover( Transform mover, float time )
        {
            var position = VectorBezier.Linear( startPosition, targetPosition, time );
            SetTransformPosition( position );
        }
    }
}
