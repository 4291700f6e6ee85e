/*
 * Base for timed callbacks: subclasses build the coroutine in Execute and call InvokeCallback
 * whenever the stored action should run.
 */
using System;
using System.Collections;

namespace UnityUtilities.Invocation
{
    public abstract class ACallbackInvoke : ICallbackInvoke
    {
        private readonly Action callback;

        protected ACallbackInvoke(Action callback)
        {
            this.callback = callback;
        }

        public abstract IEnumerator Execute();

        protected void InvokeCallback()
        {
            callback();
        }
    }
}
