// Part of the Unity engine stand-in: a parameter of an animator controller asset as the shipped data
// gives it ("type": Bool, Trigger, Int or Float; "default": its starting value, a bool or a number).
using System;
using System.Globalization;

namespace UnityEngine.StandIn
{
    [Serializable]
    internal sealed class ControllerParameter
    {
        public string name;
        public string type;
        public string @default;

        /// <summary>The starting value as a number (a bool as 1 or 0; a trigger is never set at first).</summary>
        internal float Default
        {
            get
            {
                if (type == "Trigger" || string.IsNullOrEmpty(@default))
                {
                    return 0f;
                }
                bool flag;
                return bool.TryParse(@default, out flag) ? (flag ? 1f : 0f) : float.Parse(@default, CultureInfo.InvariantCulture);
            }
        }
    }
}
