using System;
using System.Collections.Generic;
using System.Linq;
using GameUtilities.StateMachines.api;
using GameUtilities.StateMachines.Enums;

namespace GameUtilities.StateMachines.impl
{
    /// <summary>
    /// A basic stat machine, just there to facilitate the deployment of a
    /// finite state of multiple states and transitions between these states.
    /// </summary>
    public class StateMachine : IStateMachine
    {
        /// <summary>
        /// The active state.
        /// </summary>
        private StateVO activeState;

        /// <summary>
        /// All states managed by this machine.
        /// </summary>
        private readonly Dictionary<IState, StateVO> states;

        /// <summary>
        /// The attempt to switch to a another state.
        /// </summary>
        private readonly StateSwitch stateSwitch;

        /// <summary>
        /// Creates a new state machine.
        /// </summary>
        public StateMachine()
        {
            // States are keyed by reference identity of the IState unless the state type overrides
            // equality, so adding the same instance twice is ignored.
            states = new Dictionary<IState, StateVO>();
            State = EStateMachineStates.Stopped;
            stateSwitch = new StateSwitch(this);
        }

        /// <summary>
        /// The current state.
        /// </summary>
        public EStateMachineStates State { get; private set; }

        /// <summary>
        /// Indicates if the state machine is running.
        /// </summary>
        public bool IsRunning
        {
            get { return State == EStateMachineStates.Running; }
        }

        /// <summary>
        /// Returns the current active state
        /// </summary>
        public IState ActiveState
        {
            get { return activeState != null ? activeState.State : null; }
        }

        /// <summary>
        /// The default state. This is the first state that will be activated
        /// when the state machine is started.
        /// </summary>
        public IState DefaultState { get; private set; }

        /// <summary>
        /// The states that have been registered with this state machine.
        /// </summary>
        public IEnumerable<IState> States
        {
            get { return states.Keys; }
        }

        /// <summary>
        /// Starts this state machine. This will enter the default state and start
        /// transitioning from state to state.
        /// </summary>
        public void Start()
        {
            if (!IsRunning)
            {
                if (DefaultState == null)
                {
                    throw new NullReferenceException("The default state is null!");
                }

                State = EStateMachineStates.Running;

                // The default state is reassigned when it is removed, so it is always registered here.
                activeState = states[DefaultState];
                activeState.State.EnterState();
            }
        }

        /// <summary>
        /// Stops the state machine. The active state will be stopped and no transition will be continued.
        /// </summary>
        public void Stop()
        {
            if (IsRunning)
            {
                State = EStateMachineStates.Stopped;

                if (activeState != null)
                {
                    activeState.State.ExitState();
                }
            }
        }

        /// <summary>
        /// Updates the state machine. In the first step the current active state will be updated
        /// and in the second step all transitions will be checked for a changed need to change the
        /// state.
        /// </summary>
        public void Update()
        {
            if (IsRunning)
            {
                // The active state is updated before transitions are checked, so a transition sees
                // the state after this frame's update.
                activeState.State.UpdateState();

                // Only transitions flagged InterruptPreviousState are polled here; the others fire
                // only when the state reports it has finished.
                foreach (var transitionVo in activeState.Transitions)
                {
                    // The first matching transition in insertion order is taken.
                    if (transitionVo.Transition.InterruptPreviousState && transitionVo.Transition.AreRequirementsFullfilled())
                    {
                        stateSwitch.SourceState = activeState.State;
                        stateSwitch.TargetState = transitionVo.TargetState;

                        transitionVo.Transition.TransitToState(stateSwitch);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a state to the state machine.
        /// </summary>
        /// <param name="state">The state to be added.</param>
        public void AddState(IState state)
        {
            if (!states.ContainsKey(state))
            {
                state.StateMachine = this;

                var stateVo = new StateVO(state);

                // The lambda captures this state's record, so the handler is stored to allow
                // unsubscribing it when the state is removed.
                StateFinishedEventDelegate d = () => OnStateFinished(stateVo);

                state.StateFinishedEvent += d;

                stateVo.Delegate = d;

                states.Add(state, stateVo);

                // The first state added becomes the default until SetDefaultState replaces it.
                if (DefaultState == null) //the deailt state is always the first state by default.
                {
                    DefaultState = state;
                }
            }
        }

        /// <summary>
        /// Removes the state from the state machine.
        /// </summary>
        /// <param name="state">The state to be removed.</param>
        /// <returns><c>true</c> if the state was successfully removed; otherwise false.</returns>
        public bool RemoveState(IState state)
        {
            // The running active state cannot be removed; a stopped machine lets it go, and
            // activeState then still points to the removed record.
            if (State == EStateMachineStates.Running && activeState.State == state)
            {
                return false;
            }

            StateVO stateVo;

            if (states.TryGetValue(state, out stateVo))
            {
                // Dispose detaches the state from this machine and unsubscribes its finished
                // handler before the entry is dropped.
                stateVo.Dispose();

                var removed = states.Remove(state);

                foreach (var otherVo in states.Values)
                {
                    for (var i = otherVo.Transitions.Count - 1; i >= 0; i--)
                    {
                        if (otherVo.Transitions[i].TargetState == state)
                        {
                            otherVo.Transitions.RemoveAt(i);
                        }
                    }
                }

                if (DefaultState == state)
                {
                    DefaultState = states.Keys.FirstOrDefault();
                }

                return removed;
            }

            return false;
        }

        /// <summary>
        /// Sets that state machines default state.
        /// </summary>
        /// <param name="state">The new default state.</param>
        public void SetDefaultState(IState state)
        {
            if (!states.ContainsKey(state))
            {
                throw new Exception("The state is not part of the state machine!");
            }

            DefaultState = state;
        }

        /// <summary>
        /// Adds a transition to this state machine. This transition can be between any two states registered with
        /// this machine.
        /// </summary>
        /// <param name="transition">The transition to be added</param>
        /// <param name="sourceState">The source state.</param>
        /// <param name="targetState">The target state.</param>
        public void AddStateTransition(IStateTransition transition, IState sourceState, IState targetState)
        {
            StateVO sourceVo;

            if (!states.TryGetValue(sourceState, out sourceVo))
            {
                throw new Exception("The source state is not part of the state machine!");
            }

            StateVO targetVo;

            if (!states.TryGetValue(targetState, out targetVo))
            {
                throw new Exception("The target state is not part of the state machine!");
            }

            // One transition instance holds a single machine reference, so adding it to a second
            // machine points it at the last one.
            transition.StateMachine = this;

            var transitionVo = new TransitionVO(transition, targetState);
            sourceVo.Transitions.Add(transitionVo);
        }

        /// <summary>
        /// Removes the specified state transition.
        /// </summary>
        /// <param name="transition">The transition to be removed</param>
        /// <param name="sourceState">The source state the transition goes from.</param>
        /// <param name="targetState">The target state the transition points to.</param>
        /// <returns><c>true</c> if it is successfully removed; otherwise <c>false</c>.</returns>
        public bool RemoveTransition(IStateTransition transition, IState sourceState, IState targetState)
        {
            StateVO sourceVo;

            if (!states.TryGetValue(sourceState, out sourceVo))
            {
                throw new Exception("The source state is not part of the state machine!");
            }

            // Only the first entry matching both the transition and target is removed; duplicates
            // added earlier remain.
            for (var i = 0; i < sourceVo.Transitions.Count; i++)
            {
                var transitionVo = sourceVo.Transitions[i];

                if (transitionVo.Transition == transition && transitionVo.TargetState == targetState)
                {
                    sourceVo.Transitions.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only swaps the record; exit and enter calls are made by StateSwitch around this.
        /// </summary>
        private void SwitchState(IState targetState)
        {
            activeState = states[targetState];
        }

        private void OnStateFinished(StateVO stateVo)
        {
            // Reacts to whichever state raised the event, yet the switch always exits the current
            // active state as source.
            foreach (var transitionVo in stateVo.Transitions)
            {
                var transition = transitionVo.Transition;

                if (transition.AreRequirementsFullfilled())
                {
                    stateSwitch.SourceState = activeState.State;
                    stateSwitch.TargetState = transitionVo.TargetState;

                    transitionVo.Transition.TransitToState(stateSwitch);
                    break;
                }
            }
        }

        /// <summary>
        /// Pairs a state with its outgoing transitions and the finished handler subscribed for it.
        /// </summary>
        private class StateVO : IDisposable
        {
            /// <summary>
            /// The state.
            /// </summary>
            public readonly IState State;

            /// <summary>
            /// All transitions that start at this state.
            /// </summary>
            public readonly IList<TransitionVO> Transitions;

            /// <summary>
            /// The state´s event delegate that is registered with the state.
            /// </summary>
            public StateFinishedEventDelegate Delegate;

            public StateVO(IState state)
            {
                State = state;
                Transitions = new List<TransitionVO>();
            }

            public void Dispose()
            {
                State.StateMachine = null;

                if (Delegate != null)
                {
                    State.StateFinishedEvent -= Delegate;
                }
            }
        }

        private class TransitionVO
        {
            /// <summary>
            /// The state transition.
            /// </summary>
            public readonly IStateTransition Transition;

            /// <summary>
            /// The target state the transition is pointing to.
            /// </summary>
            public readonly IState TargetState;

            public TransitionVO(IStateTransition transition, IState targetState)
            {
                this.Transition = transition;
                TargetState = targetState;
            }
        }

        /// <summary>
        /// One shared instance is reused for every switch; its source and target are overwritten
        /// before each TransitToState call.
        /// </summary>
        private class StateSwitch : IStateSwitch
        {
            private readonly StateMachine stateMachine;

            public StateSwitch(StateMachine stateMachine)
            {
                this.stateMachine = stateMachine;
            }

            public IState SourceState { get; set; }
            public IState TargetState { get; set; }

            public void SwitchState()
            {
                // Order matters: the old state exits before the active record changes, and the new
                // one enters only after it is active.
                SourceState.ExitState();

                stateMachine.SwitchState(TargetState);

                TargetState.EnterState();
            }
        }
    }
}
