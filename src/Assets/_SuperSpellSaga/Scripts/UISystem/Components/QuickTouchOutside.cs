/*
 * Listens to the global EasyTouch touch-down and touch-up events while the component is enabled.
 * When a touch is not on this GameObject or one of its descendants, it raises OnTouchStartOutside
 * or OnTapOutside. Any touch that picked no UI element counts as outside, including touches on the
 * world or empty screen, as does every touch while this object is inactive.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    public class QuickTouchOutside : MonoBehaviour
    {
        /// <summary>
        /// FormerlySerializedAs keeps listeners that were saved under the old field name.
        /// </summary>
        [FormerlySerializedAs("onTapOutside")]
        public UnityEvent OnTapOutside = new UnityEvent();
        public UnityEvent OnTouchStartOutside = new UnityEvent();

        private void OnEnable()
        {
            EasyTouch.On_TouchUp += OnTouchUp;
            EasyTouch.On_TouchDown += OnTouchDown;
        }

        private void OnDisable()
        {
            EasyTouch.On_TouchUp -= OnTouchUp;
            EasyTouch.On_TouchDown -= OnTouchDown;
        }

        private void OnDestroy()
        {
            // Removing a handler that is not subscribed does nothing for C# events, so repeating
            // the removal after OnDisable is harmless.
            EasyTouch.On_TouchUp -= OnTouchUp;
            EasyTouch.On_TouchDown -= OnTouchDown;

            OnTapOutside.RemoveAllListeners();
            OnTouchStartOutside.RemoveAllListeners();
        }

        private void OnTouchUp(Gesture gesture)
        {
            if (!IsOverMe(gesture))
            {
                OnTapOutside.Invoke();
            }
        }

        private void OnTouchDown(Gesture gesture)
        {
            if (!IsOverMe(gesture))
            {
                OnTouchStartOutside.Invoke();
            }
        }

        private bool IsOverMe(Gesture gesture)
        {
            if (gesture.pickedUIElement == null)
            {
                return false;
            }

            // The touch counts as inside only if this object is active and enabled and the gesture
            // is over the GUI.
            if (gameObject.activeInHierarchy && isActiveAndEnabled && gesture.isOverGui)
            {
                // IsChildOf also matches deeper descendants, not just direct children.
                if (gesture.pickedUIElement == gameObject || gesture.pickedUIElement.transform.IsChildOf(transform))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
