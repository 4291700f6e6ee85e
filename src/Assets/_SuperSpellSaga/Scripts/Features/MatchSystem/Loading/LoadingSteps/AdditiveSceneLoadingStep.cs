/*
 * Loading step that loads a scene additively, keeping the scenes already open. With
 * allowSceneActivation true, the yielded operation completes once the scene is loaded and
 * activated, and only then does the Loader move on.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Constants;
using UnityEngine.SceneManagement;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps
{
    public class AdditiveSceneLoadingStep : ILoadingStep
    {
        private readonly Scenes.SceneEntry scene;

        public AdditiveSceneLoadingStep(Scenes.SceneEntry scene)
        {
            this.scene = scene;
        }

        public IEnumerator Execute()
        {
            var loadRequest = SceneManager.LoadSceneAsync(scene.SceneName, LoadSceneMode.Additive);
            loadRequest.allowSceneActivation = true;
            
            yield return loadRequest;
        }
    }
}
