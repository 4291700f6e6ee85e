using System.Collections.Generic;
using GameUtilities.StateMachines.Enums;

namespace GameUtilities.StateMachines.api
{
    /// <summary>
    /// A machine that runs one of its states at a time.
    /// </summary>
    public interface IStateMachine
    {
        EStateMachineStates State { get; }

        bool IsRunning { get; }

        /// <summary>
        /// The states that have been added to the machine.
        /// </summary>
        IEnumerable<IState> States { get; }

        /// <summary>
        /// The state that is running, if any.
        /// </summary>
        IState ActiveState { get; }

        void AddState(IState state);

        void Stop();

        void Update();
    }
}
