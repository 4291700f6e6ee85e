/*
 * Loads the scene configured by name in the inspector, using the chosen mode, whenever LoadScene
 * is called. Single replaces the loaded scenes, while Additive adds the new scene to them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityUtilities.Common
{
    public class SceneLoader : MonoBehaviour
    {
        [SerializeField] private string sceneName = default;
        [SerializeField] private LoadSceneMode sceneMode = default;

        public void LoadScene()
        {
            SceneManager.LoadScene(sceneName, sceneMode);
        }
    }
}
