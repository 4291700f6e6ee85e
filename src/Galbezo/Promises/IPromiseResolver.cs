using System;

namespace Galbezo.Promises
{
    /// <summary>
    /// Settles a promise without its caller knowing the promise's type: Resolve hands on the value
    /// (an untyped promise ignores it), Reject the exception.
    /// </summary>
    public interface IPromiseResolver
    {
        void Resolve(object value = null);

        void Reject(Exception ex);
    }
}
