// Stand-in for the Unity engine's RuntimeAnimatorController: an animator controller asset of one layer,
// read from the shipped data: its parameters, default state, states (each with its clip's length, its
// state-machine behaviours and its transitions) and the transitions from any state. The behaviours of
// m_StateMachineBehaviours belong to the layer's state machine: they run on entering and leaving any state.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        [SerializeField]
        private StateMachineBehaviour[] m_StateMachineBehaviours = new StateMachineBehaviour[0];

        [SerializeField]
        private List<ControllerParameter> parameters = new List<ControllerParameter>();

        [SerializeField]
        private string defaultState;

        [SerializeField]
        private List<ControllerState> states = new List<ControllerState>();

        [SerializeField]
        private List<ControllerTransition> anyStateTransitions = new List<ControllerTransition>();

        internal StateMachineBehaviour[] StateMachineBehaviours
        {
            get { return m_StateMachineBehaviours; }
        }

        internal string DefaultState
        {
            get { return defaultState; }
        }

        internal List<ControllerTransition> AnyStateTransitions
        {
            get { return anyStateTransitions; }
        }

        internal ControllerState FindState(int shortNameHash)
        {
            return states.FirstOrDefault(state => Animator.StringToHash(state.name) == shortNameHash);
        }

        internal ControllerParameter FindParameter(string name)
        {
            return parameters.FirstOrDefault(parameter => parameter.name == name);
        }
    }
}
