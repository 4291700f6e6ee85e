/*
 * Base for request types that create themselves and send through the IBackendConnetion registered
 * in GlobalContext. Each static SendRequest creates a new TBackendRequest and sets its Message.
 * When an indicator is requested and ActivityIndicatorService is registered, it starts the
 * indicator, sends only after that starts, and stops the indicator on success. Otherwise it sends
 * directly, and in both cases failures are routed to exceptionHandler through Catch.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Network;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Network.Connection;
using Galbezo.Network.Requests;
using Galbezo.Network.Serializer;
using RSG;
using UnityEngine;

namespace Galbezo.Network.Requests
{
    /// <summary>
    /// The self-referencing constraint with new() lets the static senders construct the concrete
    /// request type.
    /// </summary>
    public abstract class ABackendRequest<TBackendRequest> : IBackendRequest where TBackendRequest : ABackendRequest<TBackendRequest>, new()
    {
        public abstract string RequestId { get; } 
        
        public abstract string UserId { get; }
        
        public abstract string DeviceId { get; }
        
        public abstract EHttpMethodType MethodType { get; }
        
        /// <summary>
        /// Only the static senders set this, right after constructing the request.
        /// </summary>
        public object Message { get; private set; }

        public Action<Exception> ExceptionHandler { get; set; }

        /// <summary>
        /// Sends with a null Message. The BestHTTP connection then sends no body and logs an error
        /// if the method is POST.
        /// </summary>
        public static IPromise<TRequest> SendRequest<TRequest>(bool withIndicator, Action<Exception> exceptionHandler)
        {
            return SendRequest<TRequest>(null, withIndicator, exceptionHandler);
        }
        
        /// <summary>
        /// TRequest is passed to the connection as the type the response is deserialized into, not
        /// the request's type.
        /// </summary>
        public static IPromise<TRequest> SendRequest<TRequest>(object requestMessage, bool withIndicator, Action<Exception> exceptionHandler)
        {
            TBackendRequest request = new TBackendRequest();
            request.Message = requestMessage;
            
            if(withIndicator)
            {
                ActivityIndicatorService service = GlobalContext.GetService<ActivityIndicatorService>();
                
                // Without a registered indicator service, this falls through to the plain send
                // below.
                if(service != null)
                {
                    // The send starts only after StartIndicator's promise resolves. The
                    // deserialized response is handed to StopIndicator.
                    return service.StartIndicator().Then(() => 
                                                         GlobalContext.GetService<IBackendConnetion>()
                                                                      .SendRequest<TRequest>(request)
                                                                      .Then((response) =>
                                                                            GlobalContext.GetService<ActivityIndicatorService>().StopIndicator(response)))
                        .Catch(exceptionHandler);
                }
            }

            return GlobalContext.GetService<IBackendConnetion>().SendRequest<TRequest>(request).Catch(exceptionHandler);
        }

        public static IPromise SendRequest(bool withIndicator, Action<Exception> exceptionHandler)
        {
            return SendRequest(null, withIndicator, exceptionHandler);
        }
        
        /// <summary>
        /// Untyped counterpart: the promise carries no response value, and StopIndicator is called
        /// without one.
        /// </summary>
        public static IPromise SendRequest(object requestMessage, bool withIndicator, Action<Exception> exceptionHandler)
        {
            TBackendRequest request = new TBackendRequest();
            request.Message = requestMessage;
            
            if(withIndicator)
            {
                ActivityIndicatorService service = GlobalContext.GetService<ActivityIndicatorService>();

                if(service != null)
                {
                    return service.StartIndicator().Then(() =>
                                                    GlobalContext.GetService<IBackendConnetion>()
                                                                 .SendRequest(request).Then(() => 
                                                                                            GlobalContext.GetService<ActivityIndicatorService>().StopIndicator()))
                        .Catch(exceptionHandler);
                }
            }
            
            return GlobalContext.GetService<IBackendConnetion>().SendRequest(request).Catch(exceptionHandler);
        }
    }
}
