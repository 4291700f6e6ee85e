/*
 * Signal carrying the type of a failed backend request together with its exception.
 */
using System;
using Galbezo.Network.Requests;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Network.Signals
{
    public class BackendRequestFailedSignal : Signal<Type, Exception>
    {
        /// <summary>
        /// Lets callers name the request type as a generic argument, which is dispatched as
        /// typeof(T).
        /// </summary>
        public void Dispatch<T>(Exception exception)
            where T : IBackendRequest
        {
            Dispatch(typeof(T), exception);
        }
    }
}
