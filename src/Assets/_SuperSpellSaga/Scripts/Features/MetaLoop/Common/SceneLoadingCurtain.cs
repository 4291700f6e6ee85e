/*
 * Plays a curtain transition around a scene swap, driven by a static config that SetupLoading must
 * set before the curtain's Start coroutine runs. The coroutine plays the intro clip, switches to
 * the loop clip and dispatches BeforeChangingSceneSignal. It then unloads the previously active
 * scene unless that is the curtain scene, frees unused assets, loads the target scene additively
 * and makes it active. After an optional delay it plays the outro, invokes the callback and
 * finally unloads the curtain's own scene.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityUtilities.Extensions;
using UnityEngine.Scripting;
using static Assets._SuperSpellSaga.Scripts.Constants.Scenes;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common
{
    public class SceneLoadingCurtain : MonoBehaviour
    {
        private static CurtainSceneLoadConfig config;

        [SerializeField] private string introAnimation;
        [SerializeField] private string outroAnimation;
        [SerializeField] private string loopAnimation;
        [SerializeField] private Animation panel;

        public static void SetupLoading(CurtainSceneLoadConfig loadConfig)
        {
            config = loadConfig;
        }

        IEnumerator Start()
        {
            // Without a config the coroutine ends at once, so the curtain never reaches the unload
            // of its own scene and stays loaded.
            if (config == null)
            {
                yield break;
            }
            
            AnimationClip introClip = panel.GetClip(introAnimation);
            panel.Play(introAnimation);
            yield return new WaitForSeconds(introClip.length);
            
            panel.Play(loopAnimation);
            GlobalContext.GetSignal <BeforeChangingSceneSignal>().Dispatch();
            
            Scene previousScene = SceneManager.GetActiveScene();
            // If the curtain scene is itself the active one, it is skipped, because unloading it
            // would end this coroutine.
            if (previousScene.name != SceneLoadCurtain.SceneName)
            {
                yield return SceneManager.UnloadSceneAsync(previousScene);
            }

            Resources.UnloadUnusedAssets();
            
            yield return SceneManager.LoadSceneAsync(config.Scene.SceneName, LoadSceneMode.Additive);
            // An additive load leaves the active scene unchanged, so the new scene is made active
            // explicitly.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(config.Scene.SceneName));

            if (config.ShowDelay > 0)
            {
                yield return new WaitForSeconds(config.ShowDelay);
            }
            
            AnimationClip outroClip = panel.GetClip(outroAnimation);
            panel.Play(outroAnimation);
            
            yield return new WaitForSeconds(outroClip.length);
            config.Callback.TryInvoke();

            yield return SceneManager.UnloadSceneAsync(this.gameObject.scene);
        }

    }
}
