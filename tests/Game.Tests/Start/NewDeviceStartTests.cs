/*
 * Starts the game from the boot scene on a device with no stored player and checks what a first
 * launch produces. The extern alias BootScene reaches the boot scene's Program class in a
 * separately referenced assembly. After two seconds of running, the new profile must hold its
 * start currencies, character and first map reward. The match must be configured with the tutorial
 * game mode, and the active scene must be Game.
 */
extern alias BootScene;

using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Start
{
    public class NewDeviceStartTests
    {
        [Fact]
        public void NewDeviceGetsAnIdentityAndANewPlayerAndAsksForTheTutorialMatch()
        {
            using (var start = new GameStart())
            {
                BootScene::Player.Program.LoadBootScene();
                IGameMode configured = null;
                // The listener keeps the last game mode the match was configured with.
                GlobalContext.GetSignal<ConfigureMatchSignal>().AddListener(mode => configured = mode);

                start.Run(2f);

                var profile = GlobalContext.GetModel<IGameState>().Profile;
                // Progress still reads -1 even though the tutorial match has been asked for, so
                // configuring the match does not advance it.
                Assert.Equal(-1, profile.TutorialProgress.Value);
                // A non-empty player tag is the identity the new device was given.
                Assert.False(string.IsNullOrEmpty(profile.PlayerTag));
                Assert.Equal(500, (int)profile.SoftCurrency);
                Assert.Equal(50, (int)profile.HardCurrency);
                Assert.Equal(1, (int)profile.ActiveCharacter.CharacterDefinition.Id);
                Assert.Equal(1, (int)profile.MapSlots[0].ActiveMapReward.RewardDefinition.Id);
                Assert.IsType<TutorialGameModeDefinition>(configured);
                Assert.Equal("Game", SceneManager.GetActiveScene().name);
            }
        }
    }
}
