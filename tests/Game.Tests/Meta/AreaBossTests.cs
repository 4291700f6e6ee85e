/*
 * Checks the area boss on the map tab from both sides: a tap before its stage's points are reached
 * only raises the locked toast, and after the UnlockBossStage cheat the boss and then its fight
 * button lead to the game scene. Listeners on the toast and match configuration signals record the
 * last message key and game mode, so the asserts read what the menu asked for and not widget
 * state.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class AreaBossTests
    {
        [Fact]
        public void AreaBossStaysLockedUntilTheLastStagesPointsAreReachedThenItsFightLoadsTheGameSceneWithTheBossGameMode()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var map = menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>();
                var boss = map.AreaMapWidget.GetBossWidget().GetComponent<Button>();
                string toast = null;
                // Only the latest key is kept, so a later toast would overwrite this one.
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(vo => toast = vo.MessageLocaKey);
                IGameMode gameMode = null;
                GlobalContext.GetSignal<ConfigureMatchSignal>().AddListener(mode => gameMode = mode);

                // This first tap comes before any cheat, so the recorded toast must be the locked
                // label.
                boss.onClick.Invoke();
                menu.Start.Run(0.5f);
                Assert.Equal("label_areaBoss_locked", toast);

                // the stage's points, by cheat; the player taps the boss, then its fight button
                Cheat(menu, "UnlockBossStage");
                boss.onClick.Invoke();
                // The fight button is looked up on the AreaBossWidget under the map only after the
                // second tap on the boss.
                Tap(map.GetComponentInChildren<AreaBossWidget>(), "BossFight");
                menu.Start.Run(1f);

                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
                Assert.IsType<AreaBossGameModeDefinition>(gameMode);
            }
        }
    }
}
