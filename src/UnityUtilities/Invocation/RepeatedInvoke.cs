/*
 * Runs its callback repeatCount times, waiting one interval before each call, plus one immediate
 * call when invokeAtStart is set. For example, repeatCount 3 with invokeAtStart true calls it four
 * times: at start, then after one, two and three intervals. A repeatCount of zero or less gives no
 * delayed calls.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityUtilities.Extensions;

namespace UnityUtilities.Invocation
{
    public class RepeatedInvoke : ACallbackInvoke
    {
        private readonly int repeatCount;
        private readonly YieldInstruction interval;
        private readonly bool invokeAtStart;

        public RepeatedInvoke(Action callback, int repeatCount, TimeSpan interval, bool invokeAtStart) : base(callback)
        {
            this.repeatCount = repeatCount;
            this.interval = interval.ToYieldInstruction();
            this.invokeAtStart = invokeAtStart;
        }

        public override IEnumerator Execute()
        {
            if (invokeAtStart)
            {
                InvokeCallback();
            }

            for (int i = 0; i < repeatCount; i++)
            {
                yield return interval;
                InvokeCallback();
            }
        }
    }
}
