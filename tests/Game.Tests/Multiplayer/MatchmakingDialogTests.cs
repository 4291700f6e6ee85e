using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Toasts.Widgets;
using Game.Tests.Meta;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class MatchmakingDialogTests
    {
        /// <summary>
        /// In the menu, the area widget's fight button opens the matchmaking dialog of the shipped
        /// data, whose arena search goes online with the shipped PvP game mode; the service can't be
        /// reached, so the menu's toast controller shows the toast about it; the dialog's cancel
        /// button aborts the search and closes the dialog.
        /// </summary>
        [Fact]
        public void ArenaSearchWithoutConnectionShowsAToastAndCancelClosesTheDialog()
        {
            using (var menu = new MenuScene())
            {
                try
                {
                    menu.Load();
                    var toasts = Object.FindObjectOfType<ToastController>();
                    var area = menu.Foreground<MainDialog>().GetComponentsInChildren<AreaBossWidget>(true)[0];
                    var fight = System.Array.Find(area.GetComponentsInChildren<Button>(true), button => button.name == "Fight");

                    fight.onClick.Invoke();
                    menu.Start.Run(1f);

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
                finally
                {
                    Frames.Disconnect();
                }
            }
        }
    }
}
