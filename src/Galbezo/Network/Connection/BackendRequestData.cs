using System;
using Galbezo.Promises;

namespace Galbezo.Network.Connection
{
    /// <summary>
    /// What a connection keeps of a request while it is pending: the type its response is read as
    /// (null for a request without response body), the resolver of its promise and the retries
    /// left.
    /// </summary>
    internal class BackendRequestData
    {
        public Type ResponseType { get; set; }

        public IPromiseResolver Promise { get; set; }

        public int LeftRetryCount { get; set; }
    }
}
