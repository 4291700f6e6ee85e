using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss;
using Game.Tests.Start;
using UnityEngine;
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
            using (var start = new GameStart())
            {
                var profile = start.LoadPlayer();
                var widget = new GameObject("AreaBoss").AddComponent<AreaBossWidget>();
                var bossFight = MenuScene.Child("BossFight", widget.gameObject).AddComponent<Button>();
                MenuScene.Set(widget, "{\"bossFightButton\": " + MenuScene.Ref(bossFight)
                    + ", \"normalFightButton\": " + MenuScene.Ref(MenuScene.Child("Fight", widget.gameObject).AddComponent<Button>())
                    + ", \"closeButton\": " + MenuScene.Ref(MenuScene.Child("Close", widget.gameObject).AddComponent<Button>()) + "}");
                widget.Initialize();
                Host.RegisterScene(Scenes.Game.SceneName, () => { });

                profile.StagePoints = 90;
                bossFight.onClick.Invoke();
                start.Run(0.5f);
                Assert.NotEqual(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);

                profile.StagePoints = 100;
                bossFight.onClick.Invoke();
                start.Run(0.5f);
                Assert.Equal(Scenes.Game.SceneName, SceneManager.GetActiveScene().name);
            }
        }
    }
}
