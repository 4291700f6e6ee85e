using System;
using Galbezo.Network.Requests;

namespace Galbezo.Network
{
    /// <summary>
    /// Puts the headers on a backend request: AddCustomHeaders through the request's add-header
    /// call, SetHeaders through its set-header call.
    /// </summary>
    public interface IHeaderModifier
    {
        void AddCustomHeaders(Action<string, string> addHeaderFunc, IBackendRequest request);

        void SetHeaders(Action<string, string> setHeaderFunc, IBackendRequest request);
    }
}
