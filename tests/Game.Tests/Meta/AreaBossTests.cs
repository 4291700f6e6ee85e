using Assets._SuperSpellSaga.Scripts.Cheats;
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
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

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
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(vo => toast = vo.MessageLocaKey);
                IGameMode gameMode = null;
                GlobalContext.GetSignal<ConfigureMatchSignal>().AddListener(mode => gameMode = mode);

                boss.onClick.Invoke();
                menu.Start.Run(0.5f);
                Assert.Equal("label_areaBoss_locked", toast);

                // the stage's points, by cheat; the player taps the boss, then its fight button
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<CheatDialog>();
                menu.Start.Run(0.5f);
                menu.Foreground<CheatDialog>().UnlockBossStage();
                menu.Start.Run(1f);
                GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(typeof(CheatDialog));
                boss.onClick.Invoke();
                var fight = map.GetComponentInChildren<AreaBossWidget>().GetComponentsInChildren<Button>();
                System.Array.Find(fight, button => button.name == "BossFight").onClick.Invoke();
                menu.Start.Run(1f);

                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
                Assert.IsType<AreaBossGameModeDefinition>(gameMode);
            }
        }
    }
}
