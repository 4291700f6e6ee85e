/*
 * Answers backend requests locally through an IRequestHandler instead of over the network,
 * optionally delayed by TimerService timers. A request's message is serialized and handed to the
 * handler. The handler's reply is deserialized into the requested type, and handler or
 * deserialization errors reject the promise. Setting FailConnection makes the next Connect report
 * failure. From then on every request rejects with NoNetworkConnection until a later Connect
 * succeeds.
 */
using System;
using Galbezo.Promises;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using RSG;
using GameUtilities.Communication.Registries.impl;
using SuperSpellSaga.Network.DevTest;
using Assets._SuperSpellSaga.Scripts.Network;
using Galbezo.Network.Requests;
using Galbezo.Network.Serializer;
using Galbezo.Network.Connection;
using GameUtilities.Communication.Services.api;
using UnityEngine.Assertions;

namespace Galbezo.Network.DevTest
{
    public class DevOfflineBackendConnection : IBackendConnetion, IService
    {
        private IRequestHandler requestHandler;
        private ISerializer serializer;

        /// <summary>
        /// Used only to compute the simulated timeout, requestTimeout times retryCount. With the
        /// defaults that is 30 × 3 = 90 seconds.
        /// </summary>
        private float requestTimeout = 30f;
        private int retryCount = 3;

        public DevOfflineBackendConnection(IRequestHandler requestHandler, ISerializer serializer) 
        {
            this.requestHandler = requestHandler;
            this.serializer = serializer;
        
            // Starts connected, so requests are answered even if Connect is never called.
            IsConnected = true;
        }

        /// <summary>
        /// Delays in seconds. Values of 0.001 or less count as none and run synchronously.
        /// </summary>
        public float ConnectionDelay { get; set; }

        public float RequestDelay { get; set; }

        public bool FailConnection { get; set; }

        public bool IsConnected { get; private set; }
        
        /// <summary>
        /// Completes through OnConnected either immediately or after ConnectionDelay.
        /// FailConnection is read only when that completion runs.
        /// </summary>
        public void Connect(Action<bool> callback)
        {
            if (ConnectionDelay <= 0.001f)
            {
                this.OnConnected(callback);
            }
            else
            {
                GlobalContext.GetService<TimerService>().AddTimer<Action<bool>>(this.OnConnected, this.ConnectionDelay,
                                                                                false, -1f, false, callback);
            }
        }

        /// <summary>
        /// Has no effect: no connection is opened that could time out.
        /// </summary>
        public void SetConnectionTimeout(float seconds)
        {
        }

        public void SetRequestTimeout(float seconds)
        {
            this.requestTimeout = seconds;
        }

        public void SetRetryTime(int count)
        {
            this.retryCount = count;
        }

        /// <summary>
        /// Untyped requests pass a null type, so OnReceiveResponse resolves without deserializing
        /// the handler's reply.
        /// </summary>
        IPromise IBackendConnetion.SendRequest(IBackendRequest request)
        {
            Promise resultPromise = new Promise();

            this.SendRequest(request, null, new PromiseResolver(resultPromise));
            
            return resultPromise;
        }

        public IPromise<TResponse> SendRequest<TResponse>(IBackendRequest request)
        {
            Promise<TResponse> resultPromise = new Promise<TResponse>();

            this.SendRequest(request, typeof(TResponse), new PromiseResolver<TResponse>(resultPromise));
            
            return resultPromise;
        }

        private void SendRequest(IBackendRequest request, Type type, IPromiseResolver promiseResolver)
        {
            // While disconnected the request fails at once, as the server's client reports no network.
            if (!this.IsConnected)
            {
                promiseResolver.Reject(new BackendException("No network connection", EBackendErrorCode.NoNetworkConnection));
                return;
            }
            
            // Serialized once here, so a delayed response uses the message as it was at send time.
            byte[] requestBytes = this.serializer.Serialize(request.Message);

            if (this.RequestDelay <= 0.001f)
            {
                this.OnReceiveResponse(request, requestBytes, type, promiseResolver);
            }
            else
            {
                // The timeout timer is scheduled only when the delay is at least the per-attempt
                // timeout, and the response timer is scheduled regardless. With defaults and a
                // RequestDelay of 100, the timeout fires at 90 seconds, before the response at
                // 100.
                if (this.requestTimeout <= this.RequestDelay)
                {
                    GlobalContext.GetService<TimerService>().AddTimer<IPromiseResolver>(this.OnRequestTimout, this.requestTimeout * this.retryCount, false, -1f, false, promiseResolver);
                }
              
                GlobalContext.GetService<TimerService>().AddTimer<IBackendRequest, byte[], Type, IPromiseResolver>(
                    this.OnReceiveResponse, this.RequestDelay,
                    false, -1f, false, request, requestBytes, type, promiseResolver);
            }
        }

        /// <summary>
        /// Rejects with a plain Exception rather than a BackendException with the TimeOut code.
        /// </summary>
        private void OnRequestTimout(IPromiseResolver promiseResolver)
        {
            promiseResolver.Reject(new Exception("Request Timeout"));
        }

        /// <summary>
        /// Runs directly or from the delay timer. It passes the request's id, user id and
        /// serialized message to the handler, which picks the reply by id.
        /// </summary>
        private void OnReceiveResponse(IBackendRequest request, byte[] requestBytes, Type type, IPromiseResolver promiseResolver)
        {
            byte[] responseBytes;
            // A request the handler refuses fails, as a refused request to the server does.
            try
            {
                responseBytes = this.requestHandler.CreateResponse(request.RequestId, request.UserId, requestBytes);
            }
            catch (Exception exception)
            {
                promiseResolver.Reject(exception);
                return;
            }

            // Untyped requests resolve with no answer once the handler has taken them.
            if (type == null)
            {
                promiseResolver.Resolve();
            }
            else
            {
                object response;
                try
                {
                    // Deserialization errors reject with the raw exception, not wrapped in a
                    // BackendException.
                    response = this.serializer.Deserialize(responseBytes, type);
                }
                catch (Exception exception)
                {
                    promiseResolver.Reject(exception);
                    return;
                }

                promiseResolver.Resolve(response);
            }
        }

        /// <summary>
        /// With FailConnection set, IsConnected becomes false, which makes SendRequest reject every
        /// later request at once.
        /// </summary>
        private void OnConnected(Action<bool> callback)
        {
            this.IsConnected = !this.FailConnection;
            
            callback.Invoke(this.IsConnected);
        }
    }
}
