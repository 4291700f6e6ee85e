/*
 * Drives a match setup dialog with four ways into a game: creating or joining a PvP room through
 * the matchmaking controller, starting a bot game, or fighting the boss of the player's current
 * area. Room actions activate the controller and give it the PvP mode; if matchmaking starts, they
 * show an overlay and a timer. An abort hides both, shows a toast and closes the dialog. Bot and
 * boss games skip matchmaking by dispatching a match configuration and then a game scene load.
 * Arena cells built in InitializeView let the player pick which arena the bot mode uses.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking
{
	public class MatchSetupDialog : ADialog
	{
		[Serializable]
		public class ArenaEntry
		{
			public string ArenaName;
			public int    ArenaIndex;
			public string DefinitionPath;
		}

		[SerializeField]
		private ArenaEntry[]         arenas;
		[SerializeField]
		private ArenaCellRenderer    arenaCellPrefab;
		[SerializeField]
		private Transform            arenaList;
		[SerializeField]
		private PvPGameModeDefinition pvpGameMode;
		[SerializeField]
		private BotGameModeDefinition botGameMode;

		[SerializeField]
		private SuperMatchmakingController controller;
		[SerializeField]
		private TimerWidget               timer;

		[SerializeField]
		private GameObject matchmakingOverlay;

		/// <summary>
		/// The controller stays inactive until a room action turns it on.
		/// </summary>
		private void Awake() { controller.gameObject.SetActive(false); }

		protected override void OnOpen()
		{
			base.OnOpen();
			matchmakingOverlay.SetActive(false);
		}

		/// <summary>
		/// Also stops matchmaking after the base close request.
		/// </summary>
		public override void RequestClose()
		{
			base.RequestClose();
			controller.StopMatchmaking();
		}

		public void UserActionCreateRoom()
		{
			controller.gameObject.SetActive(true);
			controller.SetGameMode(pvpGameMode);
			// The overlay and timer appear only when StartMatchmaking returns true; on false, the
			// controller stays active and nothing is shown.
			if (controller.StartMatchmaking(SuperMatchmakingController.EMatchmakingMode.CreateRoom))
			{
				OnMatchMakingStarted();
			}
		}

		public void UserActionJoinRoom()
		{
			controller.gameObject.SetActive(true);
			controller.SetGameMode(pvpGameMode);
			if (controller.StartMatchmaking(SuperMatchmakingController.EMatchmakingMode.JoinRoom))
			{
				OnMatchMakingStarted();
			}
		}

		public void UserActionBotGame()
		{
            // The match is configured with the bot mode, including any arena override from
            // OnArenaSelected, before the game scene load is dispatched.
            GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(botGameMode);
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Constants.Scenes.Game)
            {
	            ShowCurtain  = false,
	            AsyncLoading = false
            });
		}

		public void UserActionFightAreaBoss()
		{
			var                playerProfile = GlobalContext.GetModel<IGameState>().Profile;
			// The boss game mode comes from the area definition that matches the profile's current
			// area id.
			var                areaDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(playerProfile.AreaDefinitionId.Value);
			ConfigureMatchSignal configureMatchSignal = GlobalContext.GetSignal<ConfigureMatchSignal>();
			configureMatchSignal.Dispatch(areaDefinition.AreaBossGameMode);
			var loadSceneSignal = GlobalContext.GetSignal<LoadSceneSignal>();

			var loadSceneVo = new LoadSceneVO(Constants.Scenes.Game)
			{
				ShowCurtain  = false,
				AsyncLoading = false
			};

			loadSceneSignal.Dispatch(loadSceneVo);
		}

		private void OnMatchMakingStarted()
		{
			matchmakingOverlay.SetActive(true);
			timer.StartTimer();
		}

		protected override void InitializeView()
		{
            base.InitializeView();

            controller.OnMatchmakingAborted.AddListener(OnMatchmakingAborted);

			for (var d = 0; d < arenas.Length; d++)
			{
				// The arena is declared inside the loop body, so each click lambda captures its
				// own entry rather than the last one.
				ArenaEntry  arena = arenas[d];
				var cellRenderer = Instantiate(arenaCellPrefab, arenaList, false);
				cellRenderer.SetCellData(arena);
				cellRenderer.ClickCallback = () => { OnArenaSelected(arena); };
			}
		}

		protected override void DestroyView()
		{
			base.DestroyView();
			// Removes the abort listener added in InitializeView.
			controller.OnMatchmakingAborted.RemoveListener(OnMatchmakingAborted);

		}

		private void OnArenaSelected(ArenaEntry arena)
		{
			// Changes the serialized bot game mode object itself, so later UserActionBotGame calls
			// use this arena's definition path until another cell is clicked.
			botGameMode.OverrideArenaProvider(new PathArenaProvider(arena.DefinitionPath));
		}

		protected override void OnClose()
		{
			base.OnClose();
			timer.StopTimer();
			matchmakingOverlay.SetActive(false);
		}

		private void OnMatchmakingAborted()
		{
			timer.StopTimer();
			matchmakingOverlay.SetActive(false);

			var toastVO = new ToastVO("Connection failed!");
			GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toastVO);
			// Closing here also calls StopMatchmaking through RequestClose.
			RequestClose();
		}
	}
}
