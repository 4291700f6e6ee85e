/*
 * Sends backend requests over BestHTTP one at a time and turns each outcome into a resolved or
 * rejected promise. A public SendRequest first builds the HTTPRequest through the URI builder,
 * header modifier and serializer. It then sends it at once if nothing is pending, or queues it,
 * and records it in requestMap with its resolver and retry budget. OnRequestFinished looks the
 * request up and removes it. It then resolves it, re-sends a timeout, or rejects with a
 * BackendException code, and every path that settles the promise sends the next queued request.
 * Bodies travel Base64-encoded in both directions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using BestHTTP;
using GameUtilities.Communication.Services.api;
using Assets._SuperSpellSaga.Scripts.Network;
using Galbezo.Network.Requests;
using Galbezo.Network.Serializer;
using Org.BouncyCastle.Utilities.Encoders;
using RSG;

using Galbezo.Promises;
using Galbezo.Scripts.Logger;
using System.Text;
using UnityEngine;


namespace Galbezo.Network.Connection
{
    public class BestHttpBackendConnection : IBackendConnetion, IService
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(BestHttpBackendConnection));

        /// <summary>
        /// Holds every request that is in flight or waiting in the queue, with the resolver to
        /// settle and the retries left. Its count decides whether a newly built request is sent or
        /// queued.
        /// </summary>
        private Dictionary<HTTPRequest, BackendRequestData> requestMap;
        private IUriBuilder uriBuilder;
        private ISerializer serializer;
        private IHeaderModifier headerModifier;

        /// <summary>
        /// Seconds to open a connection and for the whole request. They are copied into each
        /// HTTPRequest when it is built, so the setters below affect only requests built
        /// afterwards.
        /// </summary>
        private float connectionTimeout = 2f;
        private float requestTimeout = 20f;
        /// <summary>
        /// Copied into each entry's LeftRetryCount. With 3, a timed-out request can be sent up to 4
        /// times in all.
        /// </summary>
        private int retryCount = 3;

        /// <summary>
        /// Requests built while an earlier one is unfinished. SendNextQueueEntry sends them in FIFO
        /// order, one per finished request.
        /// </summary>
        private Queue<HTTPRequest> requestQueue;

        public BestHttpBackendConnection(IUriBuilder uriBuilder, ISerializer serializer, IHeaderModifier headerModifier) 
         {
            this.requestMap = new Dictionary<HTTPRequest, BackendRequestData>();
            this.requestQueue = new Queue<HTTPRequest>();

            this.uriBuilder = uriBuilder;
            this.serializer = serializer;
            this.headerModifier = headerModifier;

        }

        public bool IsConnected { get; private set; }

    

        /// <summary>
        /// Reports success at once without contacting the server. The send methods check device
        /// reachability, not IsConnected.
        /// </summary>
        public void Connect(Action<bool> callback)
        {
      
            IsConnected = true;
            
            callback.Invoke(true);

        }

        public void SetConnectionTimeout(float seconds)
        {
            this.connectionTimeout = seconds;
        }

        public void SetRequestTimeout(float seconds)
        {
            this.requestTimeout = seconds;
        }

        /// <summary>
        /// Sets the number of re-sends after a timeout, not a time. Only entries created afterwards
        /// pick it up.
        /// </summary>
        public void SetRetryTime(int count)
        {
            this.retryCount = count;
        }

        /// <summary>
        /// Rejects at once with NoNetworkConnection when Unity reports the device unreachable, so
        /// nothing is queued or recorded. On success the promise resolves with no value.
        /// </summary>
        public IPromise SendRequest(IBackendRequest request)
        {
            if (IsNetworkNotReachable())
            {
                return Promise.Rejected(new BackendException("No Internet Connection", EBackendErrorCode.NoNetworkConnection));
            }

            HTTPRequest httpRequest;
            
            Promise resultPromise = new Promise();
            
            // The request is sent or queued before it is added to requestMap, so the pending check
            // inside sees only earlier requests. With an empty map, the first request goes out
            // immediately.
            SendRequest(request, out httpRequest);
            
            this.requestMap.Add(httpRequest, new BackendRequestData
            {
                ResponseType = null,
                Promise = new PromiseResolver(resultPromise),
                LeftRetryCount = this.retryCount
            });
            
            return resultPromise;
        }

        /// <summary>
        /// Records typeof(TResponse) so OnRequestFinished knows to deserialize the body into that
        /// type instead of resolving empty.
        /// </summary>
        public IPromise<TResponse> SendRequest<TResponse>(IBackendRequest request)
        {
            if (IsNetworkNotReachable())
            {
                return Promise<TResponse>.Rejected(new BackendException("No Internet Connection", EBackendErrorCode.NoNetworkConnection));
            }

            HTTPRequest httpRequest;
            
            Promise<TResponse> resultPromise = new Promise<TResponse>();
            
            SendRequest(request, out httpRequest);
            
            this.requestMap.Add(httpRequest, new BackendRequestData
            {
                ResponseType = typeof(TResponse),
                Promise = new PromiseResolver<TResponse>(resultPromise),
                LeftRetryCount = this.retryCount
            });
            
            return resultPromise;
        }

        /// <summary>
        /// Builds the HTTPRequest with the current timeouts and OnRequestFinished as its callback,
        /// then either sends it or queues it.
        /// </summary>
        private void SendRequest(IBackendRequest request, out HTTPRequest httpRequest)
        {
            Uri uri = this.uriBuilder.GetUri(request);

            httpRequest = new HTTPRequest(uri, GetHttpMethod(request.MethodType), OnRequestFinished)
            {
                ConnectTimeout = TimeSpan.FromSeconds(connectionTimeout),
                Timeout = TimeSpan.FromSeconds(requestTimeout),
            };

            // The header modifier is optional. It is given the request's AddHeader and SetHeader
            // delegates so it can append and overwrite headers for this request.
            if (this.headerModifier != null)
            {
                this.headerModifier.AddCustomHeaders(httpRequest.AddHeader, request);
                this.headerModifier.SetHeaders(httpRequest.SetHeader, request);
            }

            // A mismatched body is only logged, and the request is still built and sent as it
            // stands.
            if (request.MethodType == EHttpMethodType.GET && request.Message != null)
            {
                LOGGER.LogError(
                    "Do not add a Request-Body when using GET! - RequestId : {0}", 
                    () => request.RequestId);
            }
            else if (request.MethodType == EHttpMethodType.POST && request.Message == null)
            {
                LOGGER.LogError(
                    "You have to add a Request-Body when using POST! - RequestId : {0}",
                    () => request.RequestId);
            }
            
            if (request.Message != null)
            {
                var bytes = this.serializer.Serialize(request.Message);
                // The serialized bytes are Base64-encoded before sending, so every 3 bytes of JSON
                // become 4 characters. Responses are decoded the same way in OnRequestFinished.
                httpRequest.RawData = Base64.Encode(bytes);
                LOGGER.LogInfo(
                    "Queing Request to {0} with json-message:\n{1}",
                    () => uri.ToString(),
                    () => Encoding.UTF8.GetString(bytes));
            }
            else
            {
                LOGGER.LogInfo(
                    "Queing Request to {0} with json-message:\n{1}",
                    () => uri.ToString(),
                    () => "No Body");
            }
            
            // A non-empty map means an earlier request has not finished, so this one waits to keep
            // requests strictly sequential.
            if (this.requestMap.Count > 0)
            {
                this.requestQueue.Enqueue(httpRequest);
            }
            else
            {
                LOGGER.LogInfo("Sending Request to {0}", httpRequest.Uri);
                httpRequest.Send();
            }
        }

        private bool IsNetworkNotReachable()
        {
            return Application.internetReachability == NetworkReachability.NotReachable;
        }

        /// <summary>
        /// Maps the request's method enum to BestHTTP's. CONNECT, OPTIONS, TRACE and any unlisted
        /// value are sent as GET.
        /// </summary>
        private HTTPMethods GetHttpMethod(EHttpMethodType httpMethod)
        {
            switch (httpMethod)
            {
                case EHttpMethodType.GET:
                    return HTTPMethods.Get;
                case EHttpMethodType.POST:
                    return HTTPMethods.Post;
                case EHttpMethodType.HEAD:
                    return HTTPMethods.Head;
                case EHttpMethodType.PUT:
                    return HTTPMethods.Put;
                case EHttpMethodType.DELETE:
                    return HTTPMethods.Delete;
                case EHttpMethodType.CONNECT:
                    return HTTPMethods.Get;
                case EHttpMethodType.OPTIONS:
                    return HTTPMethods.Get;
                case EHttpMethodType.TRACE:
                    return HTTPMethods.Get;
                case EHttpMethodType.PATCH:
                    return HTTPMethods.Patch;                    
                default:
                    return HTTPMethods.Get;
            }
        }

        private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
        {
            // The entry is taken out first. The retry path puts it back, and every other path
            // settles its promise.
            BackendRequestData requestData = this.requestMap[request];
            this.requestMap.Remove(request);

            
            if (response != null)
            {
                LOGGER.LogInfo("Status Code: {0} - response data: {1} - response message: {2}", 
                               response.StatusCode, response.DataAsText, response.Message);
                
                // A response that is not a success falls through to the timeout and status
                // handling below.
                if (response.IsSuccess)
                {
                    if (requestData.ResponseType == null) // Is void request
                    {
                        requestData.Promise.Resolve();
                    }
                    else
                    {
                        object result;
                        try
                        {
                            // Decoding or deserializing can throw. The catch rejects with code
                            // Error, wrapping the exception, and still advances the queue so later
                            // requests are not stuck.
                            var bytes  = Base64.Decode(response.Data);
                            
                            result = this.serializer.Deserialize(bytes, requestData.ResponseType);
                        }
                        catch (Exception e)
                        {
                            requestData.Promise.Reject(new BackendException(e.Message, EBackendErrorCode.Error, e));
                            
                            SendNextQueueEntry();
                            return;
                        }
                        
                        requestData.Promise.Resolve(result);
                    }
                    
                    SendNextQueueEntry();
                    return;
                }
            }
            else
            {
                LOGGER.LogInfo("Request State: {0} - Exception: {1} - Exception-Type: {2}",
                    request.State,
                    request.Exception != null ? request.Exception.Message : "none",
                    request.Exception != null ? request.Exception.GetType().ToString() : "none");
            }
            
            // Connection timeouts are always retried. Full request timeouts are retried only for
            // GET, so other methods are not re-sent after the server may already have received
            // them; a timeout has no response to read.
            if (request.State == HTTPRequestStates.ConnectionTimedOut || request.State == HTTPRequestStates.TimedOut)
            {
                // Trace with LeftRetryCount 3: the request is re-sent at 3, 2 and 1. When the
                // count reaches 0, the next timeout rejects with TimeOut.
                if (requestData.LeftRetryCount > 0 &&
                    (request.State == HTTPRequestStates.ConnectionTimedOut || request.MethodType == HTTPMethods.Get))
                {
                    LOGGER.LogInfo("Re-Sending Request to {0}, LeftRetryCount: {1}",
                                   request.Uri, requestData.LeftRetryCount);
                    requestData.LeftRetryCount--;
                    
                    request.Send();
                    
                    // Re-added so its next callback finds the entry. The queue is not advanced
                    // because this request is still pending.
                    this.requestMap.Add(request, requestData);
                }
                else
                {
                    requestData.Promise.Reject(
                        new BackendException(request.Exception != null ? request.Exception.Message : "Request timed out",
                                             EBackendErrorCode.TimeOut, request.Exception));
                    
                    SendNextQueueEntry();
                }
            }
            else if (request.Exception == null)
            {
                var errorCode = EBackendErrorCode.Error;
                
                switch (response.StatusCode)
                {
                    case 400:
                        errorCode = EBackendErrorCode.OutOfSync;
                        break;
                    case 440:
                        errorCode = EBackendErrorCode.MultipleDevices;
                        break;
                }

                requestData.Promise.Reject(new BackendException(
                                               string.Format("{3}\nStatus Code: {0}\nresponse message: {1}\nresponse data: {2}",
                                                             response.StatusCode, response.Message, response.DataAsText, request.Uri),
                                               errorCode));
                
                SendNextQueueEntry();
            }
            else
            {
                // A failure with an exception other than a timeout is reported as NeedToUpdate,
                // keeping the original exception.
                requestData.Promise.Reject(new BackendException(request.Exception.Message,
                                                                EBackendErrorCode.NeedToUpdate, request.Exception));
                
                SendNextQueueEntry();
            }
        }

        /// <summary>
        /// Sends at most one request. The next one follows from that request's own finish callback.
        /// </summary>
        private void SendNextQueueEntry()
        {
            if (this.requestQueue.Count > 0)
            {
                HTTPRequest httpRequest = this.requestQueue.Dequeue();
                LOGGER.LogInfo("Sending Request to {0}", httpRequest.Uri);
                httpRequest.Send();
            }
        }
    }
}
