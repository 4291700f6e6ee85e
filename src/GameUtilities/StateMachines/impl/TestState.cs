/*
 * Test state that writes one console line naming StateName on each enter, exit and update, after
 * calling the empty base hooks.
 */
using System;
using GameUtilities.StateMachines.api;

namespace GameUtilities.StateMachines.impl
{
    /// <summary>
    /// Simple test state that can be used with unit tests.
    /// </summary>
    public class TestState : AState
    {
        /// <summary>
        /// Printed in every console line, so give each instance a distinct name to tell states
        /// apart in the output.
        /// </summary>
        public string StateName = "TestState";

        protected override void EnterState()
        {
            base.EnterState();

            Console.WriteLine("State Enter: " + StateName);
        }

        protected override void ExitState()
        {
            base.ExitState();

            Console.WriteLine("State Exit: " + StateName);
        }

        protected override void UpdateState()
        {
            base.UpdateState();

            Console.WriteLine("State Update: " + StateName);
        }
    }
}
