namespace GameUtilities.StateMachines.api
{
    /// <summary>
    /// The switch from a source state to a target state, handed to a transition.
    /// </summary>
    public interface IStateSwitch
    {
        IState SourceState { get; }

        IState TargetState { get; }

        /// <summary>
        /// Exits the source state and enters the target state.
        /// </summary>
        void SwitchState();
    }
}
