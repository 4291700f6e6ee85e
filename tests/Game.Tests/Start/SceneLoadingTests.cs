using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Start
{
    public class SceneLoadingTests
    {
        [Fact]
        public void LoadSceneSignalLoadsTheSceneThroughTheEngine()
        {
            using (var start = new GameStart())
            {
                start.Boot();
                GameObject menuRoot = null;
                Host.RegisterScene(Scenes.Menu.SceneName, () => menuRoot = new GameObject("MenuRoot"));
                var sceneModel = GlobalContext.GetModel<ISceneModel>();

                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Menu));
                Assert.True(sceneModel.IsLoadingScene);
                start.Run(0.1f);

                Assert.Equal("Menu", SceneManager.GetActiveScene().name);
                Assert.Equal("Menu", menuRoot.scene.name);
                Assert.False(sceneModel.IsLoadingScene);
            }
        }
    }
}
