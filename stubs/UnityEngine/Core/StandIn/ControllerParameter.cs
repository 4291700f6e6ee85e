// Part of the Unity engine stand-in: a parameter of an animator controller asset as the shipped data
// gives it ("type": Bool or Trigger; "default": a bool's starting value, false when left out).
using System;

namespace UnityEngine.StandIn
{
    [Serializable]
    internal sealed class ControllerParameter
    {
        public string name;
        public string type;
        public bool @default;

        /// <summary>The starting value (a trigger is never set at first).</summary>
        internal bool Default
        {
            get { return type != "Trigger" && @default; }
        }
    }
}
