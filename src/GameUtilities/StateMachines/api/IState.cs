namespace GameUtilities.StateMachines.api
{
    /// <summary>
    /// A state of a state machine.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Raised when the state has finished, so the machine can follow its transitions.
        /// </summary>
        event StateFinishedEventDelegate StateFinishedEvent;

        /// <summary>
        /// The machine the state has been added to.
        /// </summary>
        IStateMachine StateMachine { get; set; }

        void EnterState();

        void ExitState();

        void UpdateState();

        void ResetState();
    }
}
