/*
 * Checks a StateMachine's transitions. An unconditional transition leaves the first state when
 * that state finishes. A conditional one leaves the second only on an Update after its condition
 * becomes true. Stop ends the machine and deactivates the current state.
 */
using GameUtilities.StateMachines.api;
using GameUtilities.StateMachines.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class StateMachineTests
    {
        private class Condition : IStateCondition
        {
            public bool Value;

            public bool IsFullfilled()
            {
                return Value;
            }
        }

        [Fact]
        public void MachineFollowsItsTransitionsWhenTheirConditionsHold()
        {
            var first = new TestState();
            var second = new TestState();
            var third = new TestState();
            var condition = new Condition();
            var machine = new StateMachine();
            machine.AddState(first);
            machine.AddState(second);
            machine.AddState(third);
            machine.AddStateTransition(new StateTransition(), first, second);
            // The second state is never finished here, so only the condition moves the machine on,
            // with InterruptPreviousState set.
            machine.AddStateTransition(new ConditionalStateTransition(condition) { InterruptPreviousState = true }, second, third);

            machine.Start();
            Assert.Same(first, machine.ActiveState);

            // Update alone doesn't leave first, because the plain transition waits for the state
            // to finish.
            machine.Update();
            Assert.Same(first, machine.ActiveState);
            // Finish switches states at once, without an Update.
            first.Finish();
            Assert.Same(second, machine.ActiveState);
            Assert.False(first.IsActive);
            Assert.True(second.IsActive);

            machine.Update();
            Assert.Same(second, machine.ActiveState);
            condition.Value = true;
            // The switch happens on this Update, not when the condition changes.
            machine.Update();
            Assert.Same(third, machine.ActiveState);

            machine.Stop();
            Assert.False(machine.IsRunning);
            Assert.False(third.IsActive);
        }
    }
}
