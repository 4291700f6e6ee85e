using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class AreaBossTests
    {
        [Fact]
        public void AreaBossStaysLockedUntilTheLastStagesPointsAreReached()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var widget = menu.Foreground<MainDialog>().GetComponentsInChildren<AreaBossWidget>(true)[0];
                var bossFight = System.Array.Find(widget.GetComponentsInChildren<Button>(true), button => button.name == "BossFight");
                Host.RegisterScene(Scenes.Game.SceneName, () => { });

                menu.Profile.StagePoints = 90;
                bossFight.onClick.Invoke();
                menu.Start.Run(0.5f);
                Assert.NotEqual(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);

                menu.Profile.StagePoints = 100;
                bossFight.onClick.Invoke();
                menu.Start.Run(0.5f);
                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
            }
        }
    }
}
