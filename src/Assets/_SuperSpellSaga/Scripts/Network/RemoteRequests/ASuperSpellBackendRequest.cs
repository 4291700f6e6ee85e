/*
 * Base class for this game's backend requests. The user id comes from the player profile in the
 * global game state, and the device id from Unity's device identifier. Two exception handlers are
 * offered for passing to SendRequest: one dispatches BackendRequestFailedSignal tagged with the
 * concrete request type, the other only logs the message and stack trace.
 */
using System;

using GameUtilities.Communication.Registries.impl;

using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Network.Signals;

using Galbezo.Network.Requests;
using Galbezo.Scripts.Logger;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Network.RemoteRequests
{
    /// <summary>
    /// The type parameter is the concrete subclass itself. This lets the static handlers dispatch
    /// the failure signal for that exact request type.
    /// </summary>
    public abstract class ASuperSpellBackendRequest<TBackendRequest> : ABackendRequest<TBackendRequest> where TBackendRequest : ABackendRequest<TBackendRequest>, new()
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ASuperSpellBackendRequest<TBackendRequest>));

        public override string UserId
        {
            get
            {
                // Reads the global model every time the property is read, so it follows any change
                // to the profile's PlayerId.
                return
                    GlobalContext.GetModel<IGameState>().Profile.PlayerId.ToString();
            }
        }

        public override string DeviceId
        {
            get
            {
                return SystemInfo.deviceUniqueIdentifier;
            }
        }



        public static Action<Exception> DefaultExceptionHandler
        {
            get
            {
                // Each read builds a new delegate bound to the signal instance fetched at that
                // moment.
                return new Action<Exception>(GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<TBackendRequest>);
            }
        }

        public static Action<Exception> LogExceptionHandler
        {
            get
            {
                return LogException;
            }
        }



        private static void LogException(Exception ex)
        {
            LOGGER.LogError("{0}\n{1}", ex.Message, ex.StackTrace);
        }
    }
}
