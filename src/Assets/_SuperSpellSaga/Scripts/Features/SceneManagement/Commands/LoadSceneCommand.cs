/*
 * Loads scenes one at a time and tracks the load in the shared SceneModel. Execute refuses while
 * IsLoadingScene is set; otherwise it sets the flag and takes one of two paths. The curtain path
 * loads a curtain scene additively and hands it the target scene plus a callback. The direct path
 * subscribes to Unity's sceneLoaded and loads the target itself. Both paths dispatch
 * StartedLoadingSceneSignal with the target name. On completion, BeforeChangingSceneSignal is
 * dispatched, then the handler unsubscribes, clears the flag and drops the stored operation.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine.SceneManagement;
using static Assets._SuperSpellSaga.Scripts.Constants.Scenes;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Commands {
    public class LoadSceneCommand : ICommand<LoadSceneVO>, IDisposable {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(LoadSceneCommand));

        private readonly SceneModel model;

        public LoadSceneCommand(SceneModel model) {
            this.model = model;
        }

        public void Dispose() {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        public void Execute(LoadSceneVO vo) {
            if (model.IsLoadingScene) {
                LOGGER.LogWarning("Can not load Scene '{0}' because another scene is already loading!", vo.Scene.SceneName);
                return;
            }

            model.IsLoadingScene = true;
            LOGGER.LogInfo("Started loading of scene '{0}'", vo.Scene.SceneName);

            if (vo.ShowCurtain) {
                // Removed before the curtain loads, so a leftover subscription cannot fire for the
                // curtain scene itself and clear IsLoadingScene early.
                SceneManager.sceneLoaded -= OnSceneLoaded;
                CurtainSceneLoadConfig setup = new CurtainSceneLoadConfig(vo.Scene) {
                    Callback = OnSceneLoaded,
                    ShowDelay = 0.5f
                };

                SceneLoadingCurtain.SetupLoading(setup);
                SceneManager.LoadScene(SceneLoadCurtain.SceneName, LoadSceneMode.Additive);

                GlobalContext.GetSignal<StartedLoadingSceneSignal>().Dispatch(vo.Scene.SceneName);
            } else {
                SceneManager.sceneLoaded += OnSceneLoaded;
                LoadScene(vo.Scene.SceneName, vo.Mode, vo.AsyncLoading, vo.ActivateImmediately);
            }
        }

        private void LoadScene(string scene, LoadSceneMode mode, bool async, bool activateImmediately) {
            LOGGER.LogInfo("Loading scene '{0}' {1}", scene, async ? "async" : "immediately");
            if (async) {
                model.LoadingOperation = SceneManager.LoadSceneAsync(scene, mode);
                // With allowSceneActivation false, Unity holds the operation at 0.9 progress and
                // raises no sceneLoaded. IsLoadingScene therefore stays set until the operation
                // kept in the model is activated.
                model.LoadingOperation.allowSceneActivation = activateImmediately;
            } else {
                SceneManager.LoadScene(scene, mode);
            }

            // SceneManager.LoadScene completes in the next frame, so this signal goes out before
            // sceneLoaded even on the synchronous path.
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().Dispatch(scene);
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
            LOGGER.LogInfo("Finished loading of scene '{0}'", scene.name);
            GlobalContext.GetSignal<BeforeChangingSceneSignal>().Dispatch();
            OnSceneLoaded();
        }

        private void OnSceneLoaded() {
            // Unsubscribing here means only the first scene loaded after a request completes it.
            // The IsLoadingScene guard stops += from stacking duplicate handlers.
            SceneManager.sceneLoaded -= OnSceneLoaded;
            model.IsLoadingScene = false;
            model.LoadingOperation = null;
        }
    }
}
