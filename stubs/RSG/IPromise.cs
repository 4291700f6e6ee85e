// Stand-in for the RSG promise library's IPromise: a promise that settles without a value. Only
// the members the game calls.
using System;

namespace RSG
{
    /// <summary>
    /// A promise that is resolved without a value or rejected with an exception.
    /// </summary>
    public interface IPromise
    {
        /// <summary>
        /// Runs the callback once this promise resolves. The returned promise resolves after the
        /// callback, or rejects with this promise's exception or the callback's.
        /// </summary>
        IPromise Then(Action onResolved);

        /// <summary>
        /// Runs the callback once this promise resolves and follows the promise it returns.
        /// </summary>
        IPromise Then(Func<IPromise> onResolved);

        /// <summary>
        /// Runs the callback once this promise resolves and follows the value promise it returns.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved);

        /// <summary>
        /// Runs the callback if this promise rejects. The returned promise resolves as this one
        /// does, and rejects with the same exception after the callback has run.
        /// </summary>
        IPromise Catch(Action<Exception> onRejected);

        /// <summary>
        /// Ends the chain: a rejection that reaches it is reported as unhandled.
        /// </summary>
        void Done();

        /// <summary>
        /// Ends the chain with a last callback on resolve; a rejection, or an exception of the
        /// callback, is reported as unhandled.
        /// </summary>
        void Done(Action onResolved);
    }
}
