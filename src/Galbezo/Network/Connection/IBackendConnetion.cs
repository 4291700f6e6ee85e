using System;
using Galbezo.Network.Requests;
using GameUtilities.Communication.Services.api;
using RSG;

namespace Galbezo.Network.Connection
{
    /// <summary>
    /// The connection to the backend, bound as a service. The untyped SendRequest resolves without
    /// a body; the typed one resolves with the response read as TResponse.
    /// </summary>
    public interface IBackendConnetion : IService
    {
        bool IsConnected { get; }

        void Connect(Action<bool> callback);

        void SetConnectionTimeout(float seconds);

        void SetRequestTimeout(float seconds);

        void SetRetryTime(int count);

        IPromise SendRequest(IBackendRequest request);

        IPromise<TResponse> SendRequest<TResponse>(IBackendRequest request);
    }
}
