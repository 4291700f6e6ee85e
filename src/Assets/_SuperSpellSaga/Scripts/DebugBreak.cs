/*
 * Each frame, pauses the editor through Debug.Break when the configured key is first pressed.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts
{
    public class DebugBreak : MonoBehaviour
    {
        [SerializeField]
        private KeyCode keyCode;

        private void Update()
        {
            if (Input.GetKeyDown(keyCode))
            {
                Debug.Break();
            }
        }
    }
}
