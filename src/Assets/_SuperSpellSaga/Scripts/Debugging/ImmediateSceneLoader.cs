/*
 * Loads the inspector-named scene as soon as this object wakes, replacing the currently loaded
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class ImmediateSceneLoader : MonoBehaviour
    {
        [SerializeField]
        private string sceneName;

        private void Awake()
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
