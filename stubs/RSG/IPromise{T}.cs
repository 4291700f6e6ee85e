// Stand-in for the RSG promise library's IPromise<T>: a promise that settles with a value. Only
// the members the game calls.
using System;

namespace RSG
{
    /// <summary>
    /// A promise that is resolved with a value or rejected with an exception.
    /// </summary>
    public interface IPromise<PromisedT>
    {
        /// <summary>
        /// Runs the callback with the value once this promise resolves. The returned promise
        /// resolves with the same value after the callback, or rejects with this promise's
        /// exception or the callback's.
        /// </summary>
        IPromise<PromisedT> Then(Action<PromisedT> onResolved);

        /// <summary>
        /// Runs the callback with the value once this promise resolves and follows the promise it
        /// returns.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);

        /// <summary>
        /// Runs the callback if this promise rejects. The returned promise resolves as this one
        /// does, and rejects with the same exception after the callback has run.
        /// </summary>
        IPromise<PromisedT> Catch(Action<Exception> onRejected);

        /// <summary>
        /// Ends the chain: a rejection that reaches it is reported as unhandled.
        /// </summary>
        void Done();

        /// <summary>
        /// Ends the chain with a last callback on resolve; a rejection, or an exception of the
        /// callback, is reported as unhandled.
        /// </summary>
        void Done(Action<PromisedT> onResolved);
    }
}
