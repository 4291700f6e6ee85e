using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Toasts.Widgets;
using Game.Tests.Meta;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class MatchmakingDialogTests
    {
        /// <summary>
        /// The map tab's fight button opens the matchmaking dialog of the shipped data, whose arena
        /// controller connects to the service; no other player is online, so its joins find no room
        /// and its own waits and attempts fall back to a bot match: offline, the shipped PvP game mode
        /// configured, the game scene loaded and its match running.
        /// </summary>
        [Fact]
        public void FightFindsNoPlayerAndTheArenaSearchFallsBackToABotMatchInTheGameScene()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();

                Taps.Fight(menu);

                Assert.True(menu.Foreground<DefaultMatchmakingDialog>().IsOpen);
                Assert.True(PhotonNetwork.connected);
                menu.Start.Run(20f);

                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
                Assert.Same(Resources.Load<PvPGameModeDefinition>("GameModes/PvP"), GlobalContext.GetModel<IMatchConfigurationModel>().GameMode);
                Assert.True(PhotonNetwork.offlineMode);
                Assert.True(GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning);
            }
        }

        /// <summary>
        /// In the menu, the map tab's fight button opens the matchmaking dialog, whose arena
        /// search goes online; the connection fails (the test's own call), so the menu's toast
        /// controller shows the toast about it; the dialog's cancel button aborts the search and
        /// closes the dialog.
        /// </summary>
        [Fact]
        public void ArenaSearchWithoutConnectionShowsAToastAndCancelClosesTheDialog()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var toasts = Object.FindObjectOfType<ToastController>();
                PhotonNetwork.SimulateConnectionFailure();

                Taps.Fight(menu);

                var dialog = (DefaultMatchmakingDialog)menu.Dialogs.GetForegroundDialog();
                Assert.True(dialog.IsOpen);
                var shown = toasts.GetComponentsInChildren<ToastWidget>();
                Assert.Single(shown);
                Assert.Equal("Could not connect to photon!", shown[0].GetComponentInChildren<TMP_Text>().text);

                dialog.GetComponentsInChildren<Button>()[0].onClick.Invoke();
                menu.Start.Run(1f);

                Assert.False(dialog.IsOpen);
                Assert.False(PhotonNetwork.connected);
            }
        }
    }
}
