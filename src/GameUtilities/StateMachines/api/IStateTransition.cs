namespace GameUtilities.StateMachines.api
{
    /// <summary>
    /// A transition from one state to another.
    /// </summary>
    public interface IStateTransition
    {
        /// <summary>
        /// The machine the transition has been added to.
        /// </summary>
        IStateMachine StateMachine { get; set; }

        /// <summary>
        /// When true the machine checks the transition on every update; otherwise only when the
        /// source state has finished.
        /// </summary>
        bool InterruptPreviousState { get; }

        bool AreRequirementsFullfilled();

        /// <summary>
        /// Performs the transition, normally by calling <see cref="IStateSwitch.SwitchState"/>.
        /// </summary>
        void TransitToState(IStateSwitch stateSwitch);
    }
}
