/*
 * Base state whose explicit IState members set IsActive before running the overridable EnterState,
 * ExitState and UpdateState hooks, which are empty here.
 */
using GameUtilities.StateMachines.api;

namespace GameUtilities.StateMachines.impl
{
    /// <summary>
    /// A most basic implementation of a state.
    /// </summary>
    public class AState : IState
    {

        public event StateFinishedEventDelegate StateFinishedEvent;

        public IStateMachine StateMachine { get; set; }
        public bool IsActive { get; private set; }

        void IState.EnterState()
        {
            IsActive = true;

            EnterState();
        }

        void IState.ExitState()
        {
            IsActive = false;

            ExitState();
        }

        void IState.UpdateState()
        {
            UpdateState();
        }

        protected virtual void EnterState()
        {
        }

        protected virtual void ExitState()
        {
        }

        protected virtual void UpdateState()
        {
        }

        /// <summary>
        /// Has no body, so resetting the owning machine leaves this state as it is.
        /// </summary>
        public void ResetState()
        {
        }

        /// <summary>
        /// Mark the state as finished.
        /// </summary>
        public void Finish()
        {
            // Raising only while active means a Finish called before enter or after exit is
            // ignored by whichever machine subscribed.
            if (IsActive && StateFinishedEvent != null)
            {
                StateFinishedEvent();
            }
        }
    }
}
