using System;
using Galbezo.Network.Requests;

namespace Galbezo.Network
{
    /// <summary>
    /// Gives the address a backend request is sent to.
    /// </summary>
    public interface IUriBuilder
    {
        Uri GetUri(IBackendRequest request);
    }
}
