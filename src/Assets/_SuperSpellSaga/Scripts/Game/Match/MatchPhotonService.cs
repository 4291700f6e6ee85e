/*
 * Watches the Photon connection during an online match and tries to restore it when it drops.
 * Starting a match begins a periodic CheckConnection. When the connection is lost, a TryReconnect
 * timer takes over until Photon is ready again or MAX_RECONNECTION_TRIES is reached. Finishing the
 * match, giving up on reconnection or detecting offline mode clears IsOnlineMatch, which stops
 * further checks. PlayerInSyncCondition reads IsOnlineMatch and IsConnected to decide whether to
 * wait on other players.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using LOGGER = Galbezo.Scripts.Logger.LogManager;

namespace Assets._SuperSpellSaga.Scripts.Game.Match
{
    public class MatchPhotonService : IService, IDisposable
    {
        public const float RECONNECTION_TIME = 5;
        public const float RECONNECTION_INTERVAL = 0.3f;
        public const int MAX_RECONNECTION_TRIES = 16;
        public const float CONNECTION_CHECK_INTERVAL = 0.3f; 

        static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(MatchPhotonService));

        /// <summary>
        /// Set while the reconnection timer runs, so CheckConnection does not start a second one.
        /// </summary>
        bool isTryingToReconnect;
        /// <summary>
        /// Null when no reconnection loop is running. OnMatchFinished and Dispose test it before
        /// removing the timer.
        /// </summary>
        TimerHandle reconnectionHandle;
        TimerHandle connectionCheckHandle;
        /// <summary>
        /// The number of attempts in the current reconnection loop; StartReconnecting resets it to
        /// zero.
        /// </summary>
        int reconnectionCount;

        public bool IsOnlineMatch { get; set; }
        public bool IsConnected { get; set; }  

        

        /// <summary>
        /// Both flags start true, so PlayerInSyncCondition treats the match as online and connected
        /// until CheckConnection says otherwise.
        /// </summary>
        public MatchPhotonService()
        {
            this.IsOnlineMatch = true;
            this.IsConnected = true;

            GlobalContext.GetSignal<MatchStartedSignal>().AddListener(this.OnMatchStarted);
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(this.OnMatchFinished);
            // Every scene load disconnects Photon, whether or not a match is running.
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().AddListener(DisconnectPhoton);

        }

        /// <summary>
        /// Subscribed only between match start and match finish. A scene load in that window ends
        /// connection tracking with a null result.
        /// </summary>
        void OnStartedLoadingSceneSignal(string scene)
        {
            LOGGER.LogWarning("Changing scene before Match was finished!");
            OnMatchFinished(null);
        }

        void DisconnectPhoton(string scene=null)
        {
            if (PhotonNetwork.connected)
            {
                LOGGER.LogInfo("Disconnecting Photon!");
                PhotonNetwork.Disconnect();
            }
            this.IsConnected = false;
        }

        void OnMatchStarted()
        {
            // The start listener removes itself on the first start, so later start signals do not
            // add more check timers.
            GlobalContext.GetSignal<MatchStartedSignal>().RemoveListener(this.OnMatchStarted);
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().AddListener(this.OnStartedLoadingSceneSignal);


            LOGGER.LogInfo("Starting Connection-Check Timer");
            // Calls CheckConnection every CONNECTION_CHECK_INTERVAL (0.3 s) until OnMatchFinished
            // or Dispose removes the timer.
            this.connectionCheckHandle = GlobalContext.GetService<TimerService>().AddTimer(this.CheckConnection, CONNECTION_CHECK_INTERVAL, true, -1f, false);
        }

        void OnMatchFinished(MatchResultVO result)
        {
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(this.OnMatchFinished);
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().RemoveListener(this.OnStartedLoadingSceneSignal);


            LOGGER.LogInfo("Stopping Photon-Connection-Check!");
            GlobalContext.GetService<TimerService>().RemoveTimer(this.connectionCheckHandle);
            this.connectionCheckHandle = null;

            if (this.reconnectionHandle != null)
            {
                LOGGER.LogInfo("Stopping Photon-Reconnection!");
                GlobalContext.GetService<TimerService>().RemoveTimer(this.reconnectionHandle);
                this.reconnectionHandle = null;
            }

            // Clearing IsOnlineMatch makes CheckConnection return immediately and makes
            // PlayerInSyncCondition pass without comparing turns.
            this.IsOnlineMatch = false;
        }


        void CheckConnection()
        {
            if (!this.IsOnlineMatch)
                return;

            // Offline mode clears both flags, and every later check then returns at the
            // IsOnlineMatch test.
            if (PhotonNetwork.offlineMode)
            {
                this.IsOnlineMatch = false;
                this.IsConnected = false;
                return;
            }

            if (this.isTryingToReconnect)
                return; // still trying to reconnect
            
            if (PhotonNetwork.connectedAndReady)
            {
                this.IsConnected = true;
                return;
            }

            // The connection is marked lost before reconnection starts, so PlayerInSyncCondition
            // fails until TryReconnect succeeds or gives up.
            this.IsConnected = false;
            this.StartReconnecting();
            
        }

        void StartReconnecting()
        {
            LOGGER.LogWarning("Lost Connection -> Starting to reconnect!");
            this.isTryingToReconnect = true;
            this.reconnectionCount = 0;
            this.reconnectionHandle = GlobalContext.GetService<TimerService>()
                                                    .AddTimer(this.TryReconnect, RECONNECTION_INTERVAL, true, -1f, false);
        }

        void TryReconnect()
        {
            // The count rises once per timer call, so MAX_RECONNECTION_TRIES of 16 is reached after
            // 16 attempts, which is roughly 4.8 s at 0.3 s intervals.
            this.reconnectionCount++;

            // Success is checked before the next attempt, so a connection restored by the previous
            // ReconnectAndRejoin ends the loop here.
            if (PhotonNetwork.connectedAndReady)
            {
                LOGGER.LogError("Photon reconnection successful");
                this.IsConnected = true;
                this.isTryingToReconnect = false;
                GlobalContext.GetService<TimerService>().RemoveTimer(this.reconnectionHandle);
                this.reconnectionHandle = null;
                return;
            }

            try
            {
                LOGGER.LogInfo("New Reconnect attempt...");
                PhotonNetwork.ReconnectAndRejoin();

            }
            catch (Exception e)
            {
                LOGGER.LogError("Failed to reconnect: " + e.Message);
                // Any exception raises the count to the limit, so the give-up block below runs on
                // this same call.
                this.reconnectionCount = MAX_RECONNECTION_TRIES;
            }

            // Giving up also clears IsOnlineMatch, which keeps CheckConnection from starting
            // another loop and lets PlayerInSyncCondition pass without waiting on remote players.
            if (this.reconnectionCount >= MAX_RECONNECTION_TRIES)
            {
                // FAILED!!! Not possible to reconnect! Match is broken!
                
               
                LOGGER.LogError("Failed to reconnect");
                GlobalContext.GetService<TimerService>().RemoveTimer(this.reconnectionHandle);
                this.reconnectionHandle = null;

                this.IsConnected = false;
                this.IsOnlineMatch = false;
                this.isTryingToReconnect = false;
                if (PhotonNetwork.connected)
                {
                    LOGGER.LogInfo("Disconnecting Photon!");
                    PhotonNetwork.Disconnect();
                }
            }
        }

        /// <summary>
        /// Removes any live timers and every listener this service may have added, including both
        /// scene-load handlers.
        /// </summary>
        public void Dispose()
        {
            if (this.reconnectionHandle != null)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(this.reconnectionHandle);
                this.reconnectionHandle = null;
            }

            if (this.connectionCheckHandle != null)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(connectionCheckHandle);
                this.connectionCheckHandle = null;
            }

            GlobalContext.GetSignal<MatchStartedSignal>().RemoveListener(this.OnMatchStarted);
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(this.OnMatchFinished);

            GlobalContext.GetSignal<StartedLoadingSceneSignal>().RemoveListener(OnStartedLoadingSceneSignal);
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().RemoveListener(this.DisconnectPhoton);
        }
    }
}
