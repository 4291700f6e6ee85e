/*
 * Shows or hides one serialized panel object. Awake applies the default state from the inspector
 * flag, and the public methods then set or invert the panel's own active flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match
{
    public class GameObjectToggle : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;

        [SerializeField]
        private bool activeByDefault = true;


        private void Awake()
        {
            // The default is forced in Awake so the panel starts in a known state, whatever its
            // state in the scene.
            if (activeByDefault)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }
        }

        /// <summary>
        /// Reads activeSelf, so it reports the panel's own flag even when a hidden parent keeps the
        /// panel invisible.
        /// </summary>
        public bool IsActivated
        {
            get { return panel.activeSelf; }
        }

        public void Activate()
        {
            panel.SetActive(true);
        }

        public void Deactivate()
        {
            panel.SetActive(false);
        }

        public void ToggleActivity()
        {
            panel.SetActive(!IsActivated);
        }
    }
}
