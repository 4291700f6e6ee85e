/*
 * Suspends a coroutine until a shared bool reference holds the wanted value; Unity polls
 * keepWaiting every frame, so a change made through the same reference ends the wait on the next
 * check.
 */
using GameUtilities.Common.impl;
using UnityEngine;

namespace Assets.GameToolBox.UnityUtilities.Coroutines.CustomYields
{
    public class WaitForBool : CustomYieldInstruction
    {
        private readonly StructReference<bool> boolReference;
        private readonly bool targetState;

        public WaitForBool(StructReference<bool> boolReference, bool targetState)
        {
            this.boolReference = boolReference;
            this.targetState = targetState;
        }

        public override bool keepWaiting
        {
            get { return (bool) boolReference != targetState; }
        }
    }
}
