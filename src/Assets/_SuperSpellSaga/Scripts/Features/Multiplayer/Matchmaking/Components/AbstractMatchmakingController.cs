/*
 * Runs Photon matchmaking as a coroutine-driven state machine shared by concrete subclasses.
 * StartMatchmaking closes any old connection and connects to Photon. Each OnConnectedToMaster
 * callback then starts RunMatchmakingAttempt, which creates a room or joins a random matching one
 * in an SQL lobby named after the game mode, depending on the role the subclass chooses. Photon
 * callbacks advance the private state field. Once a room reaches the mode's required player count,
 * the master client closes it and sends a buffered RPC that makes every client load the game
 * scene. An abort sets the Aborting state and waits until some path sets Aborted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Helper;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Photon;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityUtilities.Extensions;
using Logger = UnityEngine.Logger;

// ReSharper disable once CheckNamespace
namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components
{
    public abstract class AbstractMatchmakingController : PunBehaviour
    {
        protected static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AbstractMatchmakingController));

        /// <summary>
        /// Lifecycle of one matchmaking run. Aborting is a request that the running coroutines
        /// react to, and Aborted is the end state that RunAbortMatchmaking waits for.
        /// </summary>
        private enum States
        {
            NotStarted,
            Connecting,
            Connected,
            WaitingForPlayers,
            StartingMatch,
            Aborting,
            Aborted
        }

        /// <summary>
        /// Chosen for each attempt by ChooseMatchmakingRole: MASTER creates a room, CLIENT searches
        /// for one, and NONE hands control to OnNoMatchmakingRoleChosen.
        /// </summary>
        protected enum Role
        {
            NONE,
            MASTER,
            CLIENT
        }

        private States state = States.NotStarted;

        /// <summary>
        /// Shared by all instances and incremented each time a connection starts. Its value is
        /// printed in every log line to tell runs apart.
        /// </summary>
        private static int matchmakingId;

        public IGameMode gameMode { get; private set; }
        private PhotonView photonView;

        /// <summary>
        /// Counts attempts that reached the create or join step. A waiting attempt compares it with
        /// its captured copy to detect a newer attempt, and it is also passed to CreateSqlQuery.
        /// </summary>
        protected int attempt;

        protected Role currentRole = Role.NONE;

        public bool StartMatchmaking(IGameMode gameMode)
        {
            // Refuses a new start while a run is connecting, connected, waiting or starting a
            // match, and returns false. A run that is still Aborting can be restarted.
            if (state != States.NotStarted && state != States.Aborting && state != States.Aborted)
            {
                return false;
            }

            this.gameMode = gameMode;
            // Connecting completes asynchronously, so the hook below runs without waiting for the
            // connection.
            StartCoroutine(RunConnectToServer());
            OnMatchmakingStarted();
            return true;
        }

        private IEnumerator RunConnectToServer()
        {
            Log("start a new connection");
            // Closes and waits out any existing Photon connection first, which also sets the state
            // to Aborted until it is moved to Connecting below.
            yield return StartCoroutine(RunDisconnectFromServer());

            var localPlayer = GlobalContext.GetModel<IGameState>().Profile;
            // Without a local profile the run ends in Aborted and no connection is attempted.
            if (localPlayer == null)
            {
                state = States.Aborted;
                yield break;
            }

            OnStartConnectToServer();
            // The PhotonView gets its id before connecting so that StartMatchRPC can reach this
            // component later.
            InitializePhotonView();

            state = States.Connecting;
            // Uses online mode with no scene syncing and no automatic lobby join: the room is
            // entered explicitly with a typed lobby in RunMatchmakingAttempt, and LoadGame loads
            // the scene itself.
            PhotonNetwork.offlineMode = false;
            PhotonNetwork.automaticallySyncScene = false;
            PhotonNetwork.autoJoinLobby = false;
            // Only starts connecting; the outcome arrives through OnConnectedToMaster,
            // OnFailedToConnectToPhoton or OnConnectionFail.
            PhotonNetwork.ConnectUsingSettings(GameVersion.PhotonVersion);
            Log(" Matchmaking started");
        }

        protected abstract void OnNoMatchmakingRoleChosen();


        #region Service

        protected abstract void OnStartMatchmakingAttempt();

        protected abstract AbstractRoomInfo GetRoomInfo();
        protected abstract int GetPhotonViewId();
        protected abstract void OnStartConnectToServer();

        #endregion

        #region Photon

        public override void OnConnectedToMaster()
        {
            base.OnConnectedToMaster();

            Log("Connected to master");

            // A run that is already Aborted ignores the connection. An Aborting run still starts
            // an attempt, because that coroutine is what disconnects and sets Aborted.
            if (state != States.Aborted)
            {
                if (this.state != States.Aborting)
                {
                    this.state = States.Connected;
                }

                // Publishes the local player's random seed and parsed profile on the Photon player
                // through ApplyToPhoton before any room is created or joined.
                MatchClient matchClient = new MatchClient(PhotonNetwork.player);
                matchClient.Seed = GlobalContext.GetService<RandomGenerator>().GenerateSeed();
                matchClient.PlayerProfile = PhotonParser.ParsePlayerProfile(GlobalContext.GetModel<IGameState>().Profile);
                matchClient.ApplyToPhoton();

                // This is also where the next attempt begins after LeaveRoom in
                // RunMatchmakingAttempt, once Photon reports the master connection again.
                StartCoroutine(RunMatchmakingAttempt(0, "OnConnectedToMaster"));
            }
        }

        private IEnumerator RunDisconnectFromServer()
        {
            // A client that is already disconnected skips everything, including the switch to
            // offline mode.
            if (PhotonNetwork.connectionState != ConnectionState.Disconnected)
            {
                // Setting Aborted before disconnecting makes pending attempts and
                // OnConnectedToMaster treat this run as finished.
                state = States.Aborted;
                Log("Disconnecting...");
                PhotonNetwork.Disconnect();

                // Polls once per frame until Photon reports Disconnected, with no timeout.
                while (PhotonNetwork.connectionState != ConnectionState.Disconnected)
                {
                    yield return null;
                }

                PhotonNetwork.offlineMode = true;
                Log("Disconnected...");
            }
        }

        protected IEnumerator RunMatchmakingAttempt(float delay = 0, String reason = "undefined")
        {
            // Captures the counter so that a newer attempt that incremented it during the waits
            // below can be detected.
            int myAttempt = attempt;

            CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat time = delay;
            // Waits out the delay in steps of at most one second so that an abort request cuts it
            // short. For a delay of 2.5 the waits are 1, 1 and 0.5 seconds as time goes 2.5, 1.5,
            // 0.5, -0.5.
            while (time > 0 && state != States.Aborting)
            {
                yield return new WaitForSeconds(Mathf.Min(time, 1.0f));
                time -= 1.0f;
            }

            // A finished run, or one already starting a match, needs no further attempts.
            if (state == States.Aborted || state == States.StartingMatch)
            {
                yield break;
            }

            LOGGER.LogInfo($"Start Matchmaking. Elo=" + GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter.Elo);

            // This subclass hook is called before the abort check, so it runs even when the
            // attempt is about to abort.
            OnStartMatchmakingAttempt();

            // This branch is how an abort from DoAbortMatchmaking completes: it disconnects and
            // then sets Aborted, which releases RunAbortMatchmaking.
            if (state == States.Aborting)
            {
                yield return StartCoroutine(RunDisconnectFromServer());
                state = States.Aborted;
                yield break;
            }

            // Polls every frame, with no timeout, until Photon can accept operations.
            while (!PhotonNetwork.connectedAndReady)
            {
                yield return null;
            }

            if (PhotonNetwork.inRoom) // Leave Room current room
            {
                Log("Leave room back to master server");

                // The master first hides its room from searches and waits a second. It stops
                // without leaving if the room filled up and the match started in the meantime.
                if (PhotonNetwork.isMasterClient)
                {
                    Log("Hide room");
                    PhotonNetwork.room.IsVisible = false;
                    yield return new WaitForSeconds(1);
                    if (state == States.StartingMatch)
                    {
                        yield break;
                    }
                }

                // No new attempt is started here; the next one begins from OnConnectedToMaster
                // after the room is left.
                PhotonNetwork.LeaveRoom();
            }
            else if (attempt != myAttempt)
            {
                // Another attempt reached the create or join step after this one captured the
                // counter, so this one stops instead of sending a second request.
                Log("Abort continue search, because another of search.");
                yield break;
            }
            else // Create a match
            {
                // Incremented before the query is built, so CreateSqlQuery receives this attempt's
                // number, counting from 1 on a fresh instance.
                attempt++;
                currentRole = ChooseMatchmakingRole();

                AbstractRoomInfo roomInfo = GetRoomInfo();
                // Rooms are created and searched in an SQL lobby named after the game mode, so
                // only rooms of the same mode are matched.
                TypedLobby typedLobby = new TypedLobby(gameMode.Name, LobbyType.SqlLobby);

                if (currentRole == Role.MASTER)
                {
                    Log("Create Room ");
                    // A false return means the create operation could not be sent, and it is
                    // retried after one second.
                    if (!PhotonNetwork.CreateRoom(null, roomInfo.CreateRoomOptions(), typedLobby))
                    {
                        StartCoroutine(RunMatchmakingAttempt(1, "CannotCreateRoom"));
                    }
                }
                else if (currentRole == Role.CLIENT)
                {
                    string sqlQuery = roomInfo.CreateSqlQuery(attempt);
                    Log("Join " + sqlQuery);
                    // Searches for a random room whose maximum is the mode's required player count
                    // and that matches the SQL filter. A failed send retries after one second, and
                    // a search that finds nothing arrives at OnPhotonRandomJoinFailed.
                    if (!PhotonNetwork.JoinRandomRoom(null, (byte) gameMode.RequiredPlayerCount,
                        MatchmakingMode.RandomMatching, typedLobby, sqlQuery))
                    {
                        StartCoroutine(RunMatchmakingAttempt(1, "CannotJoinRoom"));
                    }
                }
                else
                {
                    OnNoMatchmakingRoleChosen();
                }
            }
        }

        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            Log("Could not find a room.");
            // Retries after a random 0.25 to 0.75 seconds, which spreads out the repeated searches
            // of clients that failed at the same moment.
            StartCoroutine(RunMatchmakingAttempt(UnityEngine.Random.Range(0.25f,0.75f), "OnPhotonRandomJoinFailed"));
        }

        protected abstract Role ChooseMatchmakingRole();
        
        #endregion

        #region RPCs

        /// <summary>
        /// The master sends this with AllBuffered, so it runs on every client in the room, the
        /// master included, and also reaches players who join later.
        /// </summary>
        [PunRPC]
        public void StartMatchRPC()
        {
            Log("MASTER started Match!");
            LoadGame();
        }

        #endregion

        #region Abort

        private IEnumerator RunAbortMatchmaking(Action OnAborted)
        {
            Log("Abort matchmaking!");

            // Forces the state back to Aborting every frame, overriding other transitions, until
            // some path such as the abort branch of RunMatchmakingAttempt or a disconnect callback
            // sets Aborted. The callback then runs once.
            while (state != States.Aborted)
            {
                state = States.Aborting;
                yield return null;
            }
            OnAborted();
        }
        public override void OnConnectionFail(DisconnectCause cause)
        {
            base.OnConnectionFail(cause);
            // Any connection loss ends the run and shows the cause to the user in a toast.
            state = States.Aborted;

            Log("OnConnectionFail: " + cause);

            ToastVO toastVo = new ToastVO("Connection failed: " + cause);
            GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toastVo);
        }

        #endregion

        #region Photon Handling

        private void InitializePhotonView()
        {
            // Counts runs for the log prefix only.
            matchmakingId++;
            
            photonView = this.RequireComponent<PhotonView>();
            // The id comes from the subclass; peers must use the same id for the StartMatchRPC
            // call to reach this view.
            photonView.viewID = GetPhotonViewId();
        }

        protected void Log(string text)
        {
            LOGGER.LogInfo($"[MatchmakingController] Id = {matchmakingId}: {text}");
        }

        public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            Log("Player connected: " + newPlayer.NickName);
            CheckRoomStatus();
        }

        private void CheckRoomStatus()
        {
           
            // Only evaluated while waiting in a room, so connections after the match has started
            // change nothing.
            if (state == States.WaitingForPlayers)
            {
                // For a two-player mode, the creator sees 1 player and waits. When the second
                // player joins, a count of 2 meets the requirement and the state becomes
                // StartingMatch.
                if (PhotonNetwork.room.PlayerCount >= gameMode.RequiredPlayerCount)
                {
                    Log("This room is ready to play");
                    state = States.StartingMatch;


                    // Only the master closes the room and sends the RPC; the other clients load
                    // when the RPC arrives.
                    if (PhotonNetwork.isMasterClient)
                    {
                        #region Workaround

                        PhotonNetwork.room.IsOpen = false;

                        #endregion

                        Log("All players conntected! Start game!");

                        photonView.RPC("StartMatchRPC", PhotonTargets.AllBuffered);
                    }
                }
                else if (currentRole == Role.CLIENT)
                {
                    // A searching client that lands in a room that is not yet full leaves after
                    // 0.1 seconds and searches again, because only the creating side waits for
                    // players.
                    Log("Arrived in an empty room. Leave again!");
                    StartCoroutine(RunMatchmakingAttempt(0.1f, "EmtpyRoom"));
                }
                else
                {
                    Log("Waiting for other players now");
                    OnWaitingForPlayers();
                }
            }
        }

        protected abstract void OnMatchmakingStarted();

        protected abstract void OnWaitingForPlayers();

        public void DoAbortMatchmaking(Action OnAborted)
        {
            // A second abort request while one is pending is ignored, and its callback is never
            // called.
            if (state == States.Aborting)
            {
                return;
            }

            StartCoroutine(RunAbortMatchmaking(OnAborted));
        }

        public override void OnDisconnectedFromPhoton()
        {
            base.OnDisconnectedFromPhoton();
            Log("Disconnected from Photon!");
            state = States.Aborted;
        }

        public override void OnJoinedRoom()
        {
            Log("joined room: " + PhotonNetwork.room.Name);
            // Called both after joining a found room and after creating one, so both roles go
            // through CheckRoomStatus.
            state = States.WaitingForPlayers;
            CheckRoomStatus();
        }

        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            base.OnFailedToConnectToPhoton(cause);
            Log("OnFailedToConnectToPhoton: " + cause);

            state = States.Aborted;

            ToastVO toastVo = new ToastVO("Could not connect to photon!");
            GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toastVo);
        }

        protected void StartBotMatch()
        {
            // Loads the match only after matchmaking has reached Aborted.
            DoAbortMatchmaking(LoadGame);
        }

        private void LoadGame()
        {
            GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(gameMode);
            GlobalContext.GetSignal<BeforeLoadingMatchSceneSignal>().Dispatch();


            // Scene loading is delayed by 0.5 seconds through the timer service, after the
            // configure and before-loading signals have been dispatched.
            GlobalContext.GetService<TimerService>().AddTimer(() =>
            {
                GlobalContext.GetSignal<LoadSceneSignal>()
                    .Dispatch(new LoadSceneVO(Scenes.Game) {AsyncLoading = true});
            }, 0.5f);
        }

        public override void OnCreatedRoom()
        {
            base.OnCreatedRoom();
            Log("OnCreatedRoom()");
        }
        
        #endregion
    }
}
