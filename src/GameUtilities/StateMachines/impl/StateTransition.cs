using GameUtilities.StateMachines.api;

namespace GameUtilities.StateMachines.impl
{
    /// <summary>
    /// A most basic implementation of a state transition.
    /// The transitions requirements will alwas be resolved to <value>true</value> and the transition will change
    /// the state, whenever the transition is started.
    /// </summary>
    public class StateTransition : IStateTransition
    {
        public IStateMachine StateMachine { get; set; }

        /// <summary>
        /// When true the machine polls this transition every update; when false it fires only after
        /// the source state finishes.
        /// </summary>
        public virtual bool InterruptPreviousState { get; set; }

        public virtual bool AreRequirementsFullfilled()
        {
            return true;
        }

        /// <summary>
        /// Switches at once; overrides may defer or skip calling SwitchState.
        /// </summary>
        public virtual void TransitToState(IStateSwitch stateSwitch)
        {
            stateSwitch.SwitchState();
        }
    }
}
