/*
 * Drives the main menu's debug panel. Its first button opens the cheat dialog: the currency cheat
 * must set both currencies to 50000 and toast "Cheat Executed", and the fight cheat opens the
 * match setup, where the single arena and the bot game button lead into the game scene. A second
 * test deletes the player from the panel and expects a new player id and tag and a tutorial match,
 * as on a first start. Signal listeners keep the last toast key and configured game mode for the
 * asserts.
 */
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Debugging;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class CheatTests
    {
        [Fact]
        public void CheatsTappedInTheDebugPanelsDialogAreAppliedByTheServerAndItsFightSetupStartsABotGameInTheChosenArena()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                string toast = null;
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(vo => toast = vo.MessageLocaKey);
                IGameMode gameMode = null;
                GlobalContext.GetSignal<ConfigureMatchSignal>().AddListener(mode => gameMode = mode);

                // Only the first Button found under the panel is invoked; the cheat dialog is then
                // taken as the foreground dialog after half a second.
                Object.FindObjectOfType<MainMenuDebugPanel>().GetComponentInChildren<Button>().onClick.Invoke();
                menu.Start.Run(0.5f);
                var cheats = menu.Foreground<CheatDialog>();
                // Single throws unless exactly one button has this name, so a renamed or
                // duplicated cheat fails here.
                var currencies = cheats.GetComponentsInChildren<Button>().Single(button => button.name == "SetAllCurrenciesTo50000");
                Assert.Equal("50000 coins and gems", currencies.GetComponentInChildren<TextMeshProUGUI>().text);
                currencies.onClick.Invoke();
                menu.Start.Run(1f);

                Assert.Equal(50000, (int)menu.Profile.SoftCurrency);
                Assert.Equal(50000, (int)menu.Profile.HardCurrency);
                Assert.Equal("Cheat Executed", toast);

                // the fight cheat opens the fight setup: the player picks the Meadow, then a bot game
                Tap(cheats, "CheatAFight");
                menu.Start.Run(0.5f);
                var setup = menu.Foreground<MatchSetupDialog>();
                // Assert.Single checks that the setup lists exactly one arena and also returns
                // that cell for the tap below.
                var arena = Assert.Single(setup.GetComponentsInChildren<ArenaCellRenderer>());
                Assert.Equal(new[] { "Arena 1", "Meadow" }, arena.GetComponentsInChildren<TextMeshProUGUI>().Select(text => text.text));
                arena.GetComponent<Button>().onClick.Invoke();
                Tap(setup, "BotGame");
                menu.Start.Run(1f);

                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
                var bot = Assert.IsType<BotGameModeDefinition>(gameMode);
                // The provider must be a PathArenaProvider, and its asset path must be
                // "Arenas/Meadow", the arena named in the tapped cell.
                Assert.Equal("Arenas/Meadow", Assert.IsType<PathArenaProvider>(bot.GetArenaProvider()).GetArenaAssetPath());
            }
        }

        [Fact]
        public void DeletePlayerInTheDebugPanelStartsTheGameAgainAsANewDevice()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                IGameMode configured = null;
                GlobalContext.GetSignal<ConfigureMatchSignal>().AddListener(mode => configured = mode);

                Tap(Object.FindObjectOfType<MainMenuDebugPanel>(), "DeletePlayer");
                // Three seconds are run before any check, more than the other steps in this class.
                menu.Start.Run(3f);

                // the identity pool's new id got a new player, whose tutorial match is asked for
                var profile = GlobalContext.GetModel<IGameState>().Profile;
                // The id in menu.Profile is compared with the current model's profile fetched from
                // GlobalContext, so the two must be different players.
                Assert.NotEqual(menu.Profile.PlayerId.ToString(), profile.PlayerId.ToString());
                Assert.False(string.IsNullOrEmpty(profile.PlayerTag));
                // The new player is expected to start with a tutorial progress of -1.
                Assert.Equal(-1, profile.TutorialProgress.Value);
                Assert.IsType<TutorialGameModeDefinition>(configured);
                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
            }
        }
    }
}
