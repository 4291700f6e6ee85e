/*
 * Runs its states one after another. StartSequence enters the first state, and each state's
 * StateFinishedEvent advances to the next. When the index passes the end,
 * OnStateMachineFinishedEvent is raised. Update forwards to the active state only while State is
 * Running, and Stop exits the active state and marks the machine Stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameUtilities.StateMachines.api;
using GameUtilities.StateMachines.Enums;
using UnityUtilities.Extensions;

namespace GameUtilities.StateMachines.Linear
{
    /// <summary>
    /// State machine that executes a series of states in the linear order they were added.
    /// </summary>
    public class LinearStateMachine : IStateMachine
    {
        /// <summary>
        /// States in insertion order. currentIndex points at the entry held in ActiveState, or is
        /// -1 before the first one is entered.
        /// </summary>
        private readonly List<IState> sequence;
        private int currentIndex;

        public event Action OnStateMachineFinishedEvent;

        public LinearStateMachine()
        {
            sequence = new List<IState>();
        }

        public EStateMachineStates State { get; private set; }

        public bool IsRunning
        {
            get { return State == EStateMachineStates.Running; }
        }

        public IEnumerable<IState> States
        {
            get { return sequence; }
        }

        public IState ActiveState { get; private set; }

        public void AddState(IState state)
        {
            sequence.Add(state);
        }

        public void StartSequence()
        {
            Stop();

            // Stop always leaves State as Stopped, so this check passes and a running sequence
            // restarts from sequence[0], because NextState increments the -1 before indexing.
            if (!IsRunning)
            {
                currentIndex = -1;
                State = EStateMachineStates.Running;
                NextState();
            }
        }

        public void Stop()
        {
            if (IsRunning)
            {
                ActiveState.ExitState();
                ActiveState = null;
            }

            State = EStateMachineStates.Stopped;
        }

        public void Reset()
        {
            Stop();

            foreach (var state in sequence)
            {
                state.ResetState();
            }
        }

        public void Update()
        {
            if (IsRunning)
            {
                ActiveState.UpdateState();
            }
        }

        private void NextState()
        {
            currentIndex++;

            // With three states, the fourth call sees index 3, which is not below Count, so the
            // finished event is raised instead of entering a state.
            if (currentIndex < sequence.Count)
            {
                EnterState(sequence[currentIndex]);
            }
            else
            {
                OnStateMachineFinishedEvent.TryInvoke();
            }
        }

        private void EnterState(IState state)
        {
            if (ActiveState != null)
            {
                // Unsubscribing before the switch keeps a late Finish from the outgoing state from
                // advancing the sequence a second time.
                ActiveState.StateFinishedEvent -= OnStateFinished;
                ActiveState.ExitState();
            }

            ActiveState = state;
            state.StateFinishedEvent += OnStateFinished;

            state.EnterState();
        }

        private void OnStateFinished()
        {
            NextState();
        }
    }
}
