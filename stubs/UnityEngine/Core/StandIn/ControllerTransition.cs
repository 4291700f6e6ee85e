// Part of the Unity engine stand-in: a transition of an animator controller to the state "to", taken
// when all its conditions hold and, with "hasExitTime", once the state has played its length.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    [Serializable]
    internal sealed class ControllerTransition
    {
        public string to;
        public bool hasExitTime;
        public List<ControllerCondition> conditions = new List<ControllerCondition>();
    }
}
