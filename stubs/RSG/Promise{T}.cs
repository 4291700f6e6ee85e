// Stand-in for the RSG promise library's Promise<T>: a promise of a value, settled once by
// Resolve or Reject. Callbacks run synchronously, in the order they were added, when the promise
// settles; a callback added after that runs at once. Only the members the game calls.
using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>
    /// A promise that is resolved with a value or rejected with an exception.
    /// </summary>
    public class Promise<PromisedT> : IPromise<PromisedT>
    {
        private readonly List<Action<PromisedT>> resolveHandlers = new List<Action<PromisedT>>();
        private readonly List<Action<Exception>> rejectHandlers = new List<Action<Exception>>();
        private bool isResolved;
        private PromisedT resolvedValue;
        private Exception rejection;

        /// <summary>
        /// A promise that is already rejected with the given exception.
        /// </summary>
        public static IPromise<PromisedT> Rejected(Exception ex)
        {
            var promise = new Promise<PromisedT>();
            promise.Reject(ex);
            return promise;
        }

        /// <summary>
        /// Resolves the promise with the value and runs the resolve callbacks. A promise settles
        /// only once.
        /// </summary>
        public void Resolve(PromisedT value)
        {
            ThrowIfSettled("resolve");
            this.isResolved = true;
            this.resolvedValue = value;
            var handlers = this.resolveHandlers.ToArray();
            this.resolveHandlers.Clear();
            this.rejectHandlers.Clear();
            foreach (var handler in handlers)
            {
                handler(value);
            }
        }

        /// <summary>
        /// Rejects the promise and runs the reject callbacks. A promise settles only once.
        /// </summary>
        public void Reject(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }
            ThrowIfSettled("reject");
            this.rejection = ex;
            var handlers = this.rejectHandlers.ToArray();
            this.resolveHandlers.Clear();
            this.rejectHandlers.Clear();
            foreach (var handler in handlers)
            {
                handler(ex);
            }
        }

        public IPromise<PromisedT> Then(Action<PromisedT> onResolved)
        {
            var result = new Promise<PromisedT>();
            AddHandlers(
                value =>
                {
                    try
                    {
                        onResolved(value);
                    }
                    catch (Exception ex)
                    {
                        result.Reject(ex);
                        return;
                    }
                    result.Resolve(value);
                },
                result.Reject);
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved)
        {
            var result = new Promise<ConvertedT>();
            AddHandlers(
                value =>
                {
                    IPromise<ConvertedT> next;
                    try
                    {
                        next = onResolved(value);
                        if (next == null)
                        {
                            throw new InvalidOperationException("The callback returned no promise.");
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Reject(ex);
                        return;
                    }
                    next.Then(converted => result.Resolve(converted)).Catch(result.Reject);
                },
                result.Reject);
            return result;
        }

        public IPromise<PromisedT> Catch(Action<Exception> onRejected)
        {
            var result = new Promise<PromisedT>();
            AddHandlers(
                result.Resolve,
                ex =>
                {
                    try
                    {
                        onRejected(ex);
                    }
                    catch (Exception callbackEx)
                    {
                        result.Reject(callbackEx);
                        return;
                    }
                    result.Reject(ex);
                });
            return result;
        }

        public void Done()
        {
            AddHandlers(value => { }, Promise.ReportUnhandled);
        }

        public void Done(Action<PromisedT> onResolved)
        {
            Then(onResolved).Done();
        }

        private void AddHandlers(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            if (this.isResolved)
            {
                onResolved(this.resolvedValue);
            }
            else if (this.rejection != null)
            {
                onRejected(this.rejection);
            }
            else
            {
                this.resolveHandlers.Add(onResolved);
                this.rejectHandlers.Add(onRejected);
            }
        }

        private void ThrowIfSettled(string action)
        {
            if (this.isResolved || this.rejection != null)
            {
                throw new InvalidOperationException("Cannot " + action + " a promise that is already "
                    + (this.isResolved ? "resolved" : "rejected") + ".");
            }
        }
    }
}
