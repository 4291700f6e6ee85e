/*
 * Raises the EventSystem's pixel drag threshold once, at Start, in proportion to screen DPI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    public class DragThresholdAdjust : MonoBehaviour
    {
        [SerializeField] private float modifier = 160f;

        private void Start()
        {
            int orgPixels = EventSystem.current.pixelDragThreshold;
            // For example, a 10 px threshold at 320 dpi with modifier 160 becomes 20 px. Max never
            // lowers the threshold, so a dpi of 0 keeps 10.
            EventSystem.current.pixelDragThreshold = Mathf.Max(orgPixels, (int)((float)orgPixels * Screen.dpi / modifier));
        }
    }
}
