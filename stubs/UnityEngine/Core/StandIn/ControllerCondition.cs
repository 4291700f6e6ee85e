// Part of the Unity engine stand-in: a condition of an animator controller's transition on a parameter
// ("mode": If, IfNot, Greater, Less, Equals or NotEqual, the last four against "threshold").
using System;

namespace UnityEngine.StandIn
{
    [Serializable]
    internal sealed class ControllerCondition
    {
        public string parameter;
        public string mode;
        public float threshold;

        /// <summary>Whether the parameter's value (a bool or trigger as 1 or 0) meets the condition.</summary>
        internal bool Holds(float value)
        {
            switch (mode)
            {
                case "If":
                    return value != 0f;
                case "IfNot":
                    return value == 0f;
                case "Greater":
                    return value > threshold;
                case "Less":
                    return value < threshold;
                case "Equals":
                    return value == threshold;
                case "NotEqual":
                    return value != threshold;
                default:
                    return false;
            }
        }
    }
}
