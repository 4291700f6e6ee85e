using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Game.Tests.Start;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class MatchmakingFailureTests
    {
        /// <summary>
        /// The match setup's controller goes online to find a room for the shipped bot game mode; the
        /// connection fails (the test's own call), so matchmaking reports Connecting, then falls back to
        /// Disconnected and raises its abort event once, ready to be started again.
        /// </summary>
        [Fact]
        public void GoingOnlineFailsAndMatchmakingIsAborted()
        {
            using (new GameStart())
            {
                Assert.True(GlobalContext.InstallContext(new GameContext("matchmaking", new PhotonCallbacksConfig())));
                var states = new List<EMatchmakingStates>();
                System.Action<EMatchmakingStates> onState = states.Add;
                GlobalContext.GetSignal<MatchmakingStateUpdatedSignal>().AddListener(onState);
                var controller = new GameObject("matchmaking").AddComponent<SuperMatchmakingController>();
                // Its serialized data, as the scene hands it: the abort event, with no listeners.
                JsonUtility.FromJsonOverwrite("{\"onMatchmakingAborted\":{}}", controller);
                var aborted = 0;
                controller.OnMatchmakingAborted.AddListener(() => aborted++);
                controller.SetGameMode(Resources.Load<BotGameModeDefinition>(Match.MatchScene.BotGameMode));
                states.Clear();
                PhotonNetwork.SimulateConnectionFailure();

                Assert.True(controller.StartMatchmaking(SuperMatchmakingController.EMatchmakingMode.JoinRoom));
                Frames.Run(5);

                Assert.Equal(new[] { EMatchmakingStates.Connecting, EMatchmakingStates.Disconnected }, states);
                Assert.Equal(1, aborted);
                Assert.False(controller.IsMatchmakingRunning);
                Assert.False(PhotonNetwork.connected);
            }
        }
    }
}
