using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Toasts.Widgets;
using Game.Tests.Start;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class ConnectionFailureToastTests
    {
        /// <summary>
        /// The arena matchmaking of the menu goes online; the service can't be reached, and the
        /// menu's toast controller shows the controller's toast about it.
        /// </summary>
        [Fact]
        public void ArenaMatchmakingThatCannotConnectShowsAToast()
        {
            using (var start = new GameStart())
            {
                try
                {
                    Assert.NotNull(start.LoadPlayer());
                    var toasts = new GameObject("Toasts");
                    toasts.SetActive(false);
                    JsonUtility.FromJsonOverwrite("{\"prefab\": " + Ref(ToastPrefab()) + ", \"widgetContainer\": " + Ref(toasts.transform) + "}",
                        toasts.AddComponent<ToastController>());
                    toasts.SetActive(true);
                    var controller = new GameObject("ArenaMatchmaking").AddComponent<ArenaMatchmakingController>();

                    Assert.True(controller.StartMatchmaking(ScriptableObject.CreateInstance<PvPGameModeDefinition>()));
                    start.Run(1f);

                    var shown = toasts.GetComponentsInChildren<ToastWidget>();
                    Assert.Single(shown);
                    Assert.Equal("Could not connect to photon!", shown[0].GetComponentInChildren<TMP_Text>().text);
                    Assert.False(PhotonNetwork.connected);
                }
                finally
                {
                    Frames.Disconnect();
                }
            }
        }

        /// <summary>The toast widget as its prefab holds it: an animator, a localized label and an icon.</summary>
        private static ToastWidget ToastPrefab()
        {
            var prefab = Host.NewPrefab("Toast");
            var label = new GameObject("Label");
            label.transform.SetParent(prefab.transform, false);
            label.AddComponent<TextMeshProUGUI>();
            var icon = new GameObject("Icon");
            icon.transform.SetParent(prefab.transform, false);
            var widget = prefab.AddComponent<ToastWidget>();
            JsonUtility.FromJsonOverwrite("{\"animator\": " + Ref(prefab.AddComponent<Animator>()) + ", \"messageLabel\": "
                + Ref(label.AddComponent<LocalizedTextComponent>()) + ", \"iconContainer\": " + Ref(icon) + ", \"icon\": "
                + Ref(icon.AddComponent<Image>()) + "}", widget);
            return widget;
        }

        private static string Ref(Object target)
        {
            return "{\"instanceID\": " + target.GetInstanceID() + "}";
        }
    }
}
