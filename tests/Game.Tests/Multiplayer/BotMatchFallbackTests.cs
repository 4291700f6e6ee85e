using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Context;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class BotMatchFallbackTests
    {
        /// <summary>
        /// A returning player starts matchmaking from the menu with the shipped data; the service
        /// can't be reached, so the controller falls back to a bot match: offline mode on, a room
        /// created and joined, and the game scene asked for.
        /// </summary>
        [Fact]
        public void FailedConnectionFallsBackToAnOfflineRoomAndTheGameScene()
        {
            using (var start = new GameStart())
            {
                try
                {
                    Assert.NotNull(start.LoadPlayer());
                    var menu = new GameObject("MatchmakingContext");
                    menu.SetActive(false);
                    JsonUtility.FromJsonOverwrite("{\"coreContext\": \"" + GameStart.CoreContextPath + "\", \"contextName\": \"Matchmaking\"}",
                        menu.AddComponent<MatchmakingContextComponent>());
                    menu.SetActive(true);
                    var controller = new GameObject("Matchmaking").AddComponent<DefaultMatchmakingController>();
                    // Its serialized events, as the scene hands them, with no listeners.
                    JsonUtility.FromJsonOverwrite("{\"onMatchmakingStarted\":{}, \"onConnectedToServer\":{}, \"onCreatedRoom\":{}, "
                        + "\"onMatchmakingStartBotmatch\":{}, \"onMatchmakingAborted\":{}, \"onMatchmakingUpdated\":{}}", controller);
                    Host.RegisterScene(Scenes.Game.SceneName, () => { });
                    var scenes = new List<string>();
                    GlobalContext.GetSignal<LoadSceneSignal>().AddListener(vo => scenes.Add(vo.Scene.SceneName));
                    // Seeded so that the player hosts: the host's steps create the room.
                    Random.InitState(2);

                    Assert.True(controller.DoStartMatchmaking(Resources.Load<PvPGameModeDefinition>("GameModes/PvP")));
                    start.Run(2f);

                    Assert.True(PhotonNetwork.offlineMode);
                    Assert.True(PhotonNetwork.inRoom);
                    Assert.Equal(new[] { Scenes.Game.SceneName }, scenes);
                }
                finally
                {
                    Frames.Disconnect();
                }
            }
        }
    }
}
