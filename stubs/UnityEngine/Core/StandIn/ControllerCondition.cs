// Part of the Unity engine stand-in: a condition of an animator controller's transition on a bool or
// trigger parameter ("mode": If or IfNot).
using System;

namespace UnityEngine.StandIn
{
    [Serializable]
    internal sealed class ControllerCondition
    {
        public string parameter;
        public string mode;

        /// <summary>Whether the parameter's value (a trigger set as true) meets the condition.</summary>
        internal bool Holds(bool value)
        {
            switch (mode)
            {
                case "If":
                    return value;
                case "IfNot":
                    return !value;
                default:
                    return false;
            }
        }
    }
}
