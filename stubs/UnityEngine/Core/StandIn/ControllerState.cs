// Part of the Unity engine stand-in: a state of an animator controller, with the length of the clip it
// plays, its state-machine behaviours and its transitions.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    [Serializable]
    internal sealed class ControllerState
    {
        public string name;
        public float length;
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        public List<ControllerTransition> transitions = new List<ControllerTransition>();
    }
}
