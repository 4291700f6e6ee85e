// Stand-in for the RSG promise library's Promise: a promise without a value, settled once by
// Resolve or Reject. Callbacks run synchronously, in the order they were added, when the promise
// settles; a callback added after that runs at once. Only the members the game calls.
using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>
    /// A promise that is resolved without a value or rejected with an exception.
    /// </summary>
    public class Promise : IPromise
    {
        private readonly List<Action> resolveHandlers = new List<Action>();
        private readonly List<Action<Exception>> rejectHandlers = new List<Action<Exception>>();
        private bool isResolved;
        private Exception rejection;

        /// <summary>
        /// A promise that is already resolved.
        /// </summary>
        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        /// <summary>
        /// A promise that is already rejected with the given exception.
        /// </summary>
        public static IPromise Rejected(Exception ex)
        {
            var promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        /// <summary>
        /// Resolves the promise and runs the resolve callbacks. A promise settles only once.
        /// </summary>
        public void Resolve()
        {
            ThrowIfSettled("resolve");
            this.isResolved = true;
            var handlers = this.resolveHandlers.ToArray();
            this.resolveHandlers.Clear();
            this.rejectHandlers.Clear();
            foreach (var handler in handlers)
            {
                handler();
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

        public IPromise Then(Action onResolved)
        {
            var result = new Promise();
            AddHandlers(
                () =>
                {
                    try
                    {
                        onResolved();
                    }
                    catch (Exception ex)
                    {
                        result.Reject(ex);
                        return;
                    }
                    result.Resolve();
                },
                result.Reject);
            return result;
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            var result = new Promise();
            AddHandlers(
                () =>
                {
                    IPromise next;
                    try
                    {
                        next = onResolved();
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
                    next.Then(() => result.Resolve()).Catch(result.Reject);
                },
                result.Reject);
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved)
        {
            var result = new Promise<ConvertedT>();
            AddHandlers(
                () =>
                {
                    IPromise<ConvertedT> next;
                    try
                    {
                        next = onResolved();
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
                    next.Then(value => result.Resolve(value)).Catch(result.Reject);
                },
                result.Reject);
            return result;
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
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
            AddHandlers(() => { }, ReportUnhandled);
        }

        public void Done(Action onResolved)
        {
            Then(onResolved).Done();
        }

        /// <summary>
        /// Reports a rejection that reached the end of a chain (Done) without being handled.
        /// </summary>
        internal static void ReportUnhandled(Exception ex)
        {
            Console.Error.WriteLine("Unhandled promise rejection: " + ex);
        }

        private void AddHandlers(Action onResolved, Action<Exception> onRejected)
        {
            if (this.isResolved)
            {
                onResolved();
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
