/*
 * Options for one scene load, read by LoadSceneCommand. The constructor defaults to Single mode,
 * no curtain, synchronous loading and immediate activation. ActivateImmediately matters only when
 * AsyncLoading is true. With ShowCurtain set, only Scene is used.
 */
using static Assets._SuperSpellSaga.Scripts.Constants.Scenes;
using UnityEngine.SceneManagement;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs {
    public class LoadSceneVO {
        public SceneEntry Scene;
        public LoadSceneMode Mode;
        public bool ShowCurtain;
        public bool ShouldUpdate;
        public bool AsyncLoading;
        public bool ActivateImmediately;

        public LoadSceneVO(SceneEntry scene) {
            Scene = scene;
            Mode = LoadSceneMode.Single;
            ShowCurtain = false;
            ShouldUpdate = false;
            AsyncLoading = false;
            ActivateImmediately = true;
        }
    }
}
