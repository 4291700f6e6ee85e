/*
 * Runs a whole Photon matchmaking session and falls back to an offline bot match if it does not
 * succeed. DoStartMatchmaking starts RunStartMatchmaking, which disconnects, clears every
 * UnityEvent listener and bumps a stored match counter. It then forces a bot match, or flips a
 * coin to become master or client, and wires the events into a chain. The master path goes from
 * connect, to create room, to a per-frame wait for a full room, to an RPC that loads the game
 * scene. The client path retries JoinRandomRoom on each RunMatchmaking tick, with an Elo tolerance
 * that widens over time. The status and operation fields are shared by all the coroutines and
 * Photon callbacks: status stops the loops, and operation blocks overlapping room requests.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets._SuperSpellSaga.Scripts.Components;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Services;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using ExitGames.Client.Photon;
using GameUtilities.Communication.Registries.impl;
using Photon;
using ObscuredPrefs = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs;
using UnityEngine;
using UnityUtilities.Extensions;
using Galbezo.Scripts.Logger;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components
{
    public class DefaultMatchmakingController : PunBehaviour
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(DefaultMatchmakingController));

        /// <summary>
        /// The key is the same as ArenaMatchmakingController's, so both controllers count into one
        /// persisted value.
        /// </summary>
        private static ObscuredString KEY_MATCHCOUNT = "DefaultMatchmakingController_matchCount";

        /// <summary>
        /// RunMatchmaking loops only while the status is MATCHMAKING. ABORTING is set by
        /// DoAbortMatchmakng and makes the loop run the abort sequence. RunWaitForClient stops on
        /// ENDED.
        /// </summary>
        private enum EMatchmakingStatus
        {
            NONE, MATCHMAKING, STARTING_BOTMATCH, ABORTING, ENDED
        }

        /// <summary>
        /// CONNECT_TO_ROOM marks a create or join request still in flight. DoAttemtJoinRoom returns
        /// early until OnPhotonRandomJoinFailed or OnJoinedRoom resets the value to NONE.
        /// </summary>
        private enum EMatchmakingOperation
        {
            NONE, CONNECT_TO_ROOM
        }

        [Serializable]
        public class ProgressUnityEvent : UnityEvent<float>
        { }

        [SerializeField]
        private UnityEvent onMatchmakingStarted;

        [SerializeField]
        private UnityEvent onConnectedToServer;

        [SerializeField]
        private UnityEvent onCreatedRoom;

        [SerializeField]
        private UnityEvent onMatchmakingStartBotmatch;

        [SerializeField]
        private UnityEvent onMatchmakingAborted;

        /// <summary>
        /// Receives elapsed time divided by the maximum duration, every half second while
        /// matchmaking runs; on the client path it drives DoAttemtJoinRoom.
        /// </summary>
        [SerializeField]
        public ProgressUnityEvent onMatchmakingUpdated;

        /// <summary>
        /// A random number from 0 to 999 put in front of each log line, so log lines from separate
        /// sessions can be told apart.
        /// </summary>
        private int tempid;
        private EMatchmakingStatus status;
        private EMatchmakingOperation operation;
        /// <summary>
        /// Holds only the RunStartMatchmaking coroutine, which RunAbortMatchmaking stops.
        /// </summary>
        private Coroutine matchmakingRoutine;

        private IGameMode gameMode;

        void Awake()
        {
            // A fixed view ID lets the StartMatchRPC sent by the master reach this component on
            // every peer.
            this.RequireComponent<PhotonView>().viewID = 127;
        }

        /// <summary>
        /// Returns false when there is no local profile; gameMode and tempid are already
        /// overwritten by then.
        /// </summary>
        public bool DoStartMatchmaking(IGameMode gameMode)
        {
            this.gameMode = gameMode;
            this.tempid = UnityEngine.Random.Range(0, 1000);
            PlayerProfileVO localPlayerProfile = GlobalContext.GetModel<IGameState>().Profile;

            if (localPlayerProfile == null)
            {
                return false;
            }

            // Stops loops and waits left over from an earlier session before the status is reset.
            StopAllCoroutines();
            status = EMatchmakingStatus.NONE;
            matchmakingRoutine = StartCoroutine(RunStartMatchmaking(localPlayerProfile));
            return true;
        }

        private IEnumerator RunStartMatchmaking(PlayerProfileVO localPlayerProfile)
        {
            //disconnect from server first 
            yield return StartCoroutine(RunDisconnectFromServer());

            // An abort requested while the disconnect was awaited ends the session here, before
            // any listeners are rewired.
            if (status == EMatchmakingStatus.ABORTING)
            {
                status = EMatchmakingStatus.ENDED;
                onMatchmakingAborted.Invoke();
                PhotonNetwork.offlineMode = true;
                yield break;
            }

            //prepare enviroment
            CleanUp();

            // CleanUp has just removed every listener, including callbacks added by
            // DoAbortMatchmakng, so abort callbacks registered before this point are not called.
            ObscuredInt matchMakingCount = ObscuredPrefs.GetInt(KEY_MATCHCOUNT);
            ObscuredPrefs.SetInt(KEY_MATCHCOUNT, matchMakingCount + 1);

            var databaseModel = GlobalContext.GetModel<GameDatabaseModel>();
            AreaDefinition currentArea = databaseModel.Datbase.GetAreaDefinition(localPlayerProfile.AreaDefinitionId.Value);
            MatchmakingDefinition matchmakingConfiguration = currentArea.Matchmaking;

            // A forced bot match wires no listeners and never connects; with a minimum of 0, the
            // chance of a bot match in RunMatchmaking grows as elapsed time divided by
            // MaxDurationForcedBot.
            if (currentArea.Matchmaking.DoForceBotMatch(matchMakingCount))
            {
                GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(gameMode);
                StartCoroutine(RunMatchmaking(0, matchmakingConfiguration.MaxDurationForcedBot));
            }
            else if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
            {
                // Half of the non-forced searches take the master path.
                Log("Start matchmaking as Master ");
                // The master chain is: matchmaking start connects, OnConnectedToMaster creates the
                // room, OnCreatedRoom starts waiting for clients, and an abort closes the room.
                onMatchmakingStarted.AddListener(DoConnectToServer);
                onConnectedToServer.AddListener(DoCreateRoom);
                onMatchmakingAborted.AddListener(CloseRoom);
                onCreatedRoom.AddListener(DoWaitForClient);

                GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(gameMode);
                StartCoroutine(RunMatchmaking(matchmakingConfiguration.MinDurationMaster, matchmakingConfiguration.MaxDurationMaster));
            }
            else
            {
                Log("Start matchmaking as Client ");
                onMatchmakingStarted.AddListener(DoConnectToServer);
                // A client has no create step; every progress tick tries JoinRandomRoom until it
                // is in a room.
                onMatchmakingUpdated.AddListener(DoAttemtJoinRoom);

                GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(gameMode);
                StartCoroutine(RunMatchmaking(matchmakingConfiguration.MinDurationClient, matchmakingConfiguration.MaxDurationClient));
            }

            yield return null;
        }

        /// <summary>
        /// offlineMode is turned off here so the later ConnectUsingSettings works online.
        /// </summary>
        private void CleanUp()
        {
            operation = EMatchmakingOperation.NONE;
            status = EMatchmakingStatus.NONE;
            onMatchmakingStarted.RemoveAllListeners();
            onConnectedToServer.RemoveAllListeners();
            onCreatedRoom.RemoveAllListeners();
            onMatchmakingAborted.RemoveAllListeners();
            onMatchmakingStartBotmatch.RemoveAllListeners();
            onMatchmakingUpdated.RemoveAllListeners();
            PhotonNetwork.offlineMode = false;
        }

        /// <summary>
        /// Returns without doing anything while the client is not connected, is already in a room,
        /// or has a request outstanding, so each tick sends at most one request.
        /// </summary>
        private void DoAttemtJoinRoom(float progress)
        {
            if (!PhotonNetwork.connectedAndReady)
            {
                return;
            }

            if (PhotonNetwork.inRoom)
            {
                return;
            }

            if (operation != EMatchmakingOperation.NONE)
            {
                return;
            }

            PlayerProfileVO localPlayerProfile = GlobalContext.GetModel<IGameState>().Profile;
            var databaseModel = GlobalContext.GetModel<GameDatabaseModel>();
            AreaDefinition currentArea = databaseModel.Datbase.GetAreaDefinition(localPlayerProfile.AreaDefinitionId.Value);
            MatchmakingEloToleranceDefinition.EloToleranceRange toleranceRange = currentArea.Matchmaking.EloTolerance.GetToleranceRange(localPlayerProfile.ActiveCharacter.Elo);
            // Mathf.Lerp clamps progress to 0..1. With a range of 50 to 200 and progress 0.4, the
            // tolerance is 50 + 150 × 0.4 = 110, and it holds at 200 once the maximum duration has
            // passed.
            ObscuredInt eloTolerance = Mathf.RoundToInt(Mathf.Lerp(toleranceRange.minTolerance, toleranceRange.maxTolerance, progress));

            ArenaMatchRoomInfo roomFilter = GlobalContext
                .GetService<MatchmakingService>()
                .CreateRoomInfo(gameMode);

            var sqlQuery = roomFilter.CreateSqlQuery(eloTolerance);
            Log("Connect query: " + sqlQuery);

            operation = EMatchmakingOperation.CONNECT_TO_ROOM;
            // Looks only in the SQL lobby named after the game mode, where the master created its
            // room. The match filter is built from the room info and the current tolerance.
            PhotonNetwork.JoinRandomRoom(null, (byte)(int)gameMode.RequiredPlayerCount, MatchmakingMode.FillRoom, CreatePvpLobby(), sqlQuery);
        }

        private void DoDisconnectFromServer()
        {
            StartCoroutine(RunDisconnectFromServer());
        }

        private void DoCreateRoom()
        {
            StartCoroutine(RunCreateRoom());
        }

        private void DoConnectToServer()
        {
            StartCoroutine(RunConnectToServer());
        }

        private void DoStartBotmatch()
        {
            StartCoroutine(RunStartBotMatch());
        }

        /// <summary>
        /// Disconnects first, so the connection settings below apply to a fresh connection.
        /// </summary>
        private IEnumerator RunConnectToServer()
        {
            //disconnect from server first 
            yield return StartCoroutine(RunDisconnectFromServer());

            Log("Connecting to Photon..:");

            PhotonNetwork.offlineMode = false;
            PhotonNetwork.automaticallySyncScene = false;
            // Lobbies are passed explicitly to CreateRoom and JoinRandomRoom, so automatic lobby
            // joining stays off.
            PhotonNetwork.autoJoinLobby = false;
            PhotonNetwork.ConnectUsingSettings(Constants.GameVersion.PhotonVersion);
        }

        private IEnumerator RunCreateRoom()
        {
            Log("Started matchmaking as Master");
            //create a new game
            ArenaMatchRoomInfo roomInfo = GlobalContext
                .GetService<MatchmakingService>()
                .CreateRoomInfo(gameMode);

            // Marks the create request as in flight, in the same way a client join does.
            operation = EMatchmakingOperation.CONNECT_TO_ROOM;
            PhotonNetwork.CreateRoom(null, roomInfo.CreateRoomOptions(), CreatePvpLobby());

            yield return null;
        }

        private void DoWaitForClient()
        {
            StartCoroutine(RunWaitForClient());
        }

        /// <summary>
        /// Polls every frame. StartPvPMatch sets status to ENDED, so after the match has started
        /// the loop exits at its next check.
        /// </summary>
        private IEnumerator RunWaitForClient()
        {
            while (status != EMatchmakingStatus.ENDED)
            {
                if (PhotonNetwork.inRoom && PhotonNetwork.room.PlayerCount == gameMode.RequiredPlayerCount)
                {
                    Log("Room is full! Start the action!");
                    StartPvPMatch();
                }

                yield return null;
            }
        }

        private TypedLobby CreatePvpLobby()
        {
            // Master and client must build the same lobby name for the SQL filter to find the
            // room.
            return new TypedLobby(gameMode.Name, LobbyType.SqlLobby);
        }

        /// <summary>
        /// Sent to all peers, buffered, so the master runs it too and a peer that joins late still
        /// receives it.
        /// </summary>
        [PunRPC]
        private void StartMatchRPC()
        {
            Log("Master starts the game game!");
            StartGameScene();
        }

        /// <summary>
        /// The signal is dispatched first, then the game scene loads asynchronously 0.5 seconds
        /// later on the timer service.
        /// </summary>
        private void StartGameScene()
        {
            status = EMatchmakingStatus.ENDED;
            GlobalContext.GetSignal<BeforeLoadingMatchSceneSignal>().Dispatch();

            GlobalContext.GetService<TimerService>().AddTimer(() =>
            {
                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Game) { AsyncLoading = true });
            }, 0.5f);
        }

        private void StartPvPMatch()
        {
            Log("Starting the pvp match");
            status = EMatchmakingStatus.ENDED;
            photonView.RPC("StartMatchRPC", PhotonTargets.AllBuffered);
        }

        /// <summary>
        /// Does nothing when already disconnected; otherwise waits frame by frame for the
        /// disconnect, switches to offline mode, and pauses 0.25 seconds.
        /// </summary>
        private IEnumerator RunDisconnectFromServer()
        {
            if (PhotonNetwork.connectionState != ConnectionState.Disconnected)
            {
                Log("Disconnecting...");

                PhotonNetwork.Disconnect();
                while (PhotonNetwork.connectionState != ConnectionState.Disconnected)
                {
                    yield return null;
                }

                PhotonNetwork.offlineMode = true;
                Log("Disconnected...");
                yield return new WaitForSeconds(0.25f);
            }
        }

        private void Log(string message)
        {
            LOGGER.LogInfo("- {0} - {1}", tempid, message);
        }

        private void LogWarning(string message)
        {
            LOGGER.LogWarning("- {0} - {1}", tempid, message);
        }

        /// <summary>
        /// Each half-second tick, chance = (elapsed − min) / (max − min). With min 10 and max 30,
        /// the chance is negative before 10 s, 0.5 at 20 s, and 1 at 30 s. A full room skips the
        /// bot roll.
        /// </summary>
        private IEnumerator RunMatchmaking(ObscuredInt minDuration, ObscuredInt maxDuration)
        {
            status = EMatchmakingStatus.MATCHMAKING;
            onMatchmakingStarted.Invoke();
            ObscuredFloat startTime = Time.time;
            while (status == EMatchmakingStatus.MATCHMAKING)
            {
                ObscuredFloat botMatchChance = (Time.time - startTime - minDuration) / (maxDuration - minDuration);
                bool roomFull = PhotonNetwork.inRoom && PhotonNetwork.room.PlayerCount == gameMode.RequiredPlayerCount;
                if (!roomFull && UnityEngine.Random.Range(0f, 1f) < botMatchChance)
                {
                    //timeout! Start a botmatch!
                    DoStartBotmatch();
                    yield break;
                }

                ObscuredFloat matchMakingProgress = (Time.time - startTime) / maxDuration;
                onMatchmakingUpdated.Invoke(matchMakingProgress);
                yield return new WaitForSeconds(0.5f);
            }

            // The loop also exits when status becomes ENDED or STARTING_BOTMATCH; only ABORTING
            // runs the abort sequence from here.
            if (status == EMatchmakingStatus.ABORTING)
            {
                yield return StartCoroutine(RunAbortMatchmaking());
            }
        }

        /// <summary>
        /// Closing and hiding the room stops further clients from joining or finding it; this needs
        /// a live connection, so it must run before the disconnect.
        /// </summary>
        private void CloseRoom()
        {
            if (PhotonNetwork.connectedAndReady)
            {
                if (PhotonNetwork.inRoom)
                {
                    PhotonNetwork.room.IsOpen = false;
                    PhotonNetwork.room.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// STARTING_BOTMATCH ends the RunMatchmaking loop. The abort sequence disconnects, and the
        /// game scene then loads offline.
        /// </summary>
        private IEnumerator RunStartBotMatch()
        {
            status = EMatchmakingStatus.STARTING_BOTMATCH;
            onMatchmakingStartBotmatch.Invoke();
            yield return RunAbortMatchmaking();
            StartGameScene();
        }

        #region photon implementation

        /// <summary>
        /// Builds a MatchClient for the local Photon player, carrying a fresh seed and the parsed
        /// local profile, and applies it as soon as the connection exists.
        /// </summary>
        public override void OnConnectedToPhoton()
        {
            base.OnConnectedToPhoton();

            Log("OnConnectedToPhoton");

            MatchClient client = new MatchClient(PhotonNetwork.player);
            client.Seed = (int)GlobalContext.GetService<RandomGenerator>().GenerateSeed();
            client.PlayerProfile = PhotonParser.ParsePlayerProfile(GlobalContext.GetModel<IGameState>().Profile);
            client.ApplyToPhoton();
        }

        public override void OnConnectedToMaster()
        {
            base.OnConnectedToMaster();

            Log("Connected to master");
            // Only the master path has a listener here, which creates the room.
            onConnectedToServer.Invoke();
        }

        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            base.OnFailedToConnectToPhoton(cause);

            LogWarning("OnFailedToConnectToPhoton: " + cause);
            // Stops every running loop so nothing keeps matchmaking while the bot match starts.
            StopAllCoroutines();
            DoStartBotmatch();
        }

        public override void OnDisconnectedFromPhoton()
        {
            base.OnDisconnectedFromPhoton();

            LogWarning("Disconnected from Photon!");
        }

        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            Log("could not join room");
            // Clearing the operation lets the next progress tick try to join again.
            operation = EMatchmakingOperation.NONE;
        }

        public override void OnJoinedRoom()
        {
            Log("joined room");
            operation = EMatchmakingOperation.NONE;
        }

        /// <summary>
        /// The status passes through ABORTING and is set to ENDED at once. The abort listeners run
        /// before the disconnect, so CloseRoom still sees a connected room.
        /// </summary>
        private IEnumerator RunAbortMatchmaking()
        {
            Log("Abort matchmaking!");

            status = EMatchmakingStatus.ABORTING;

            if (matchmakingRoutine != null)
            {
                StopCoroutine(matchmakingRoutine);
            }

            status = EMatchmakingStatus.ENDED;
            onMatchmakingAborted.Invoke();

            yield return RunDisconnectFromServer();
            PhotonNetwork.offlineMode = true;
        }

        public override void OnConnectionFail(DisconnectCause cause)
        {
            base.OnConnectionFail(cause);

            LogWarning("OnConnectionFail: " + cause);
            // Unlike OnFailedToConnectToPhoton, this does not stop the running coroutines first.
            DoStartBotmatch();
        }

        public override void OnCreatedRoom()
        {
            base.OnCreatedRoom();
            Log("Created room!");
            onCreatedRoom.Invoke();
        }

        /// <summary>
        /// Only adds the callback and raises the flag. RunMatchmaking notices within one
        /// half-second tick, and RunStartMatchmaking notices after its disconnect. Each call adds
        /// one more listener, until CleanUp clears them.
        /// </summary>
        public void DoAbortMatchmakng(Action OnAborted)
        {
            onMatchmakingAborted.AddListener(() =>
            {
                OnAborted();
            });

            status = EMatchmakingStatus.ABORTING;
        }

        #endregion

    }
}
