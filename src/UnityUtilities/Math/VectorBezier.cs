/*
 * Evaluates linear, quadratic and cubic Bézier curves from their Bernstein forms. t is not
 * clamped: 0 gives p0, 1 gives the last point, and values outside 0 to 1 extrapolate. For example,
 * Quadratic at t 0.5 returns 0.25 p0 + 0.5 p1 + 0.25 p2.
 */
using UnityEngine;

namespace UnityUtilities.Math
{
    public static class VectorBezier
    {
        public static Vector3 Linear(Vector3 p0, Vector3 p1, float t)
        {
            return (1f - t) * p0 + t * p1;
        }
        
        public static Vector3 Quadratic(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            float invT = 1f - t;
            return invT * invT * p0 + 2f * t * invT * p1 + t * t * p2;
        }

        public static Vector3 Cubic(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float invT = 1f - t;
            return invT * invT * invT * p0 + 3f * t * invT * invT * p1 + 3f * t * t * invT * p2 + t * t * t * p3;
        }
    }
}
