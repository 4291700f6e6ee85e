/*
 * Runs its callback once after a delay. The WaitForSeconds is built once in the constructor and
 * reused by every run of Execute.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityUtilities.Extensions;

namespace UnityUtilities.Invocation
{
    public class DelayedInvoke : ACallbackInvoke
    {
        private readonly YieldInstruction delay;
        
        public DelayedInvoke(Action callback, TimeSpan delay) : base(callback)
        {
            this.delay = delay.ToYieldInstruction();
        }

        public override IEnumerator Execute()
        {
            yield return delay;
            InvokeCallback();
        }
    }
}
