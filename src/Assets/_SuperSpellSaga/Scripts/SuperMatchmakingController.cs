/*
 * Drives one Photon matchmaking session. StartMatchmaking checks the game mode and state,
 * dispatches ConfigureMatchSignal and starts a coroutine that disconnects any old connection
 * before connecting. Photon callbacks then publish the local seed and profile and, on reaching the
 * master server, either create a room or keep trying random joins. The room creator polls each
 * frame until the room is full, then closes it and sends a buffered RPC that sets MatchStarted and
 * loads the game scene on each client. Every State assignment dispatches
 * MatchmakingStateUpdatedSignal, and connection failures stop matchmaking and invoke
 * onMatchmakingAborted.
 */
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using GameUtilities.Communication.Registries.impl;
using Photon;
using UnityEngine;
using UnityEngine.Events;
using UnityUtilities.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;

namespace Assets._SuperSpellSaga.Scripts
{
    public class SuperMatchmakingController: PunBehaviour
	{
        [SerializeField] private UnityEvent onMatchmakingAborted;

        private IGameMode gameMode;
        private EMatchmakingStates state;

        #region Properties
        public UnityEvent OnMatchmakingAborted => onMatchmakingAborted;
        /// <summary>
        /// True in every state except Disconnected, including MatchStarted.
        /// </summary>
        public bool IsMatchmakingRunning => State != EMatchmakingStates.Disconnected;
        public EMatchmakingStates State
        {
            get => state;
            private set
            {
                state = value;
                GlobalContext.GetSignal<MatchmakingStateUpdatedSignal>().Dispatch(value);
            }
        }
        #endregion
        /// <summary>
        /// Set by StartMatchmaking; read by MakeMatch after connecting and by StopMatchmaking to
        /// decide whether to close the room.
        /// </summary>
        private EMatchmakingMode mode;

        public enum EMatchmakingMode
        {
            CreateRoom,
            JoinRoom
        }

        /// <summary>
        /// The initial assignment also dispatches the state signal. The view id is fixed so each
        /// client shares it, which PUN uses to route StartMatchRPC to this component.
        /// </summary>
        private void Awake()
        {
            State = EMatchmakingStates.Disconnected;

            var view = this.RequireComponent<PhotonView>();

            view.viewID = 126;
        }
        
        /// <summary>
        /// Returns false without side effects when no game mode is set or a session is running;
        /// true means connecting has started, not that it succeeded.
        /// </summary>
        public bool StartMatchmaking(EMatchmakingMode mode)
        {
            if (gameMode == null)
            {
                Debug.LogWarning("[MatchmakingController] No game mode defined!");
                return false;
            }

			if(State != EMatchmakingStates.Disconnected)
			{
				Debug.LogWarning("[MatchmakingController] Matchmaking already started!");
				return false;
			}

			GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(gameMode);

            this.mode = mode;

			StartCoroutine(PerformConnecting());

            return true;
        }

        /// <summary>
        /// Returns false when already disconnected, which keeps AbortMatchmaking from firing twice.
        /// Stopping coroutines ends any waiting, joining or connecting loop before the room is
        /// closed and Photon disconnected.
        /// </summary>
        public bool StopMatchmaking()
		{
			if(State == EMatchmakingStates.Disconnected) return false;

			State = EMatchmakingStates.Disconnected;
			StopAllCoroutines();

            if (mode == EMatchmakingMode.CreateRoom)
            {
                CloseRoom();
            }

			PhotonNetwork.Disconnect();

            return true;
		}

        /// <summary>
        /// Ignored with a warning while matchmaking runs, so the mode can only change between
        /// sessions.
        /// </summary>
        public void SetGameMode(IGameMode gameMode)
        {
            if(State != EMatchmakingStates.Disconnected)
            {
                Debug.LogWarning("[MatchmakingController] Could not change the game mode because matchmaking is running!");
                return;
            }

            this.gameMode = gameMode;
        }

        /// <summary>
        /// Publishes the local seed and profile as player properties before any room is created or
        /// joined.
        /// </summary>
        public override void OnConnectedToPhoton()
        {
            base.OnConnectedToPhoton();

            Debug.Log("[MatchmakingController] OnConnectedToPhoton");

            var client = new MatchClient(PhotonNetwork.player)
            {
                Seed = (int)GlobalContext.GetService<RandomGenerator>().GenerateSeed(),
                PlayerProfile = PhotonParser.ParsePlayerProfile(GlobalContext.GetModel<IGameState>().Profile)
            };
            
            client.ApplyToPhoton();
        }

        /// <summary>
        /// With autoJoinLobby turned off in PerformConnecting, this callback is what starts room
        /// creation or joining.
        /// </summary>
        public override void OnConnectedToMaster()
        {
            base.OnConnectedToMaster();
            Debug.Log("[MatchmakingController] Connected to master");
			MakeMatch();
        }

        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            base.OnFailedToConnectToPhoton(cause);
            Debug.LogWarning("[MatchmakingController] OnFailedToConnectToPhoton: " + cause);
            AbortMatchmaking();
        }

        public override void OnConnectionFail(DisconnectCause cause)
        {
            base.OnConnectionFail(cause);
            Debug.LogWarning("[MatchmakingController] OnConnectionFail: " + cause);
            AbortMatchmaking();
        }

        #region Private Methods
        /// <summary>
        /// Invokes the abort event only when StopMatchmaking actually ended a running session.
        /// </summary>
        private void AbortMatchmaking()
        {
            if(StopMatchmaking())
            {
                onMatchmakingAborted.Invoke();
            }
        }

        /// <summary>
        /// Waits frame by frame until any old connection is gone, then 0.25 seconds more. Scene
        /// sync stays off because StartMatchRPC loads the scene on each client.
        /// </summary>
        private System.Collections.IEnumerator PerformConnecting()
        {
			if(PhotonNetwork.connectionState != ConnectionState.Disconnected)
			{
				Debug.LogWarning("[MatchmakingController] Already connected. Disconnecting first.");
				PhotonNetwork.Disconnect();
				while(PhotonNetwork.connectionState != ConnectionState.Disconnected)
				{
					yield return null;
				}

				yield return new WaitForSeconds(0.25f);
			}

			Debug.Log("[MatchmakingController] Connecting to Photon..:");
			PhotonNetwork.offlineMode = false;
			PhotonNetwork.automaticallySyncScene = false;
			PhotonNetwork.autoJoinLobby = false;
			State = EMatchmakingStates.Connecting;
			PhotonNetwork.ConnectUsingSettings(GameVersion.PhotonVersion);
        }

		private void MakeMatch()
		{
		    switch (mode)
		    {
		        case EMatchmakingMode.CreateRoom:
					CreateRoom();
					break;
                case EMatchmakingMode.JoinRoom:
					JoinRoom();
                    break;
		    }
        }

        public override void OnJoinedRoom()
		{
			base.OnJoinedRoom();

			Debug.Log("[MatchmakingController] Joined room!");
		}

		/// <summary>
		/// Only the creating client receives this callback, so only it waits for opponents.
		/// </summary>
		public override void OnCreatedRoom()
		{
			base.OnCreatedRoom();

			Debug.Log("[MatchmakingController] Created room!");

			StartCoroutine(WaitForOpponents());
		}

		/// <summary>
		/// Checks for an exact count each frame; with a RequiredPlayerCount of 2, the second
		/// player's arrival starts the match.
		/// </summary>
		private System.Collections.IEnumerator WaitForOpponents()
		{
			while (State != EMatchmakingStates.MatchStarted)
			{
				if (PhotonNetwork.room.PlayerCount == (int)gameMode.RequiredPlayerCount)
				{
					StartMatch();
					break;
				}

				yield return null;
			}
		}

        /// <summary>
        /// Closing first stops further players from finding or joining the room; AllBuffered runs
        /// the RPC here too.
        /// </summary>
        private void StartMatch()
        {
	        Debug.Log("Starting match!");

	        CloseRoom();

	        photonView.RPC("StartMatchRPC", PhotonTargets.AllBuffered);
        }

        [PunRPC]
        private void StartMatchRPC()
        {
	        State = EMatchmakingStates.MatchStarted;

	        Debug.Log("[MatchmakingController] Master started game!");
	        GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Game));
        }

        /// <summary>
        /// Retries after the joining delay with no limit, until a room is found or matchmaking is
        /// stopped.
        /// </summary>
        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            base.OnPhotonRandomJoinFailed(codeAndMsg);

            Debug.Log("[MatchmakingController] No random room found! Lets try again!");

            StartCoroutine(PerformJoining());
        }

        private void CreateRoom()
        {
            Debug.Log("[MatchmakingController] Started matchmaking with mode 'Room creation'");

            var roomOptions = new RoomOptions
			{
                MaxPlayers = (byte)gameMode.RequiredPlayerCount,
                EmptyRoomTtl = -1,
                PlayerTtl = -1,
            };

			// A null room name lets the Photon server generate one.
			PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default);
        }
        
        private void JoinRoom()
        {
            Debug.Log("[MatchmakingController] Started matchmaking with mode 'Room join'");

            StartCoroutine(PerformJoining());
        }

        /// <summary>
        /// No-op outside a room; a closed room accepts no joins and a hidden one is not listed or
        /// matched.
        /// </summary>
        private void CloseRoom()
        {
            if(PhotonNetwork.inRoom)
            {
                PhotonNetwork.room.IsOpen = false;
                PhotonNetwork.room.IsVisible = false;
            }
        }

        private System.Collections.IEnumerator PerformJoining()
        {
            // The half-second delay applies to the first attempt as well as to each retry.
            yield return new WaitForSeconds(.5f);
            PhotonNetwork.JoinRandomRoom();
        }
        #endregion
    }
}
