/*
 * Makes a UI panel that blocks raycasts everywhere except inside a runtime-editable list of
 * RectTransforms, so a tutorial can let clicks through only at chosen spots. The panel starts
 * locked, and until Unlock is called it blocks every point. After unlocking, any point that passes
 * through also raises OnDown, but only while a touch or key is held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.Tools
{
    public class TutorialMaskedClickPanel : UIBehaviour, ICanvasRaycastFilter
    {
        [Tooltip("The list of RectTransforms that define the clickable area")]
        [SerializeField]
        private List<RectTransform> clickableAreas;

        public UnityEvent OnDown = new UnityEvent();

        /// <summary>
        /// Starts true, so a freshly enabled panel swallows all input until Unlock is called;
        /// nothing here locks it again.
        /// </summary>
        private bool isLocked = true;

        // Add method to unlock the panel
        public void Unlock()
        {
            isLocked = false;
        }

        public void ClearArea()
        {
            clickableAreas.Clear();
        }

        public void AddArea(RectTransform rectTransform)
        {
            clickableAreas.Add(rectTransform);
        }

        public void RemoveArea(RectTransform rectTransform)
        {
            clickableAreas.Remove(rectTransform);
        }

        /// <summary>
        /// Returning true makes this graphic a valid hit that blocks whatever is behind it.
        /// Returning false lets the raycast fall through to the UI underneath.
        /// </summary>
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            if (isLocked)
            {
                return true;
            }

            // With no areas left, the whole panel passes input through, unlike an area list that
            // misses the point, which blocks.
            if (clickableAreas.Count == 0)
            {
                NotifyClick();
                return false;
            }

            // The first area that contains the point decides the result, so overlapping areas
            // raise OnDown once per query.
            foreach (RectTransform rect in clickableAreas)
            {
                Vector2 localMousePosition;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPoint, eventCamera, out localMousePosition);

                if (rect.rect.Contains(localMousePosition))
                {
                    NotifyClick();
                    return false;
                }
            }
            return true;
        }

        private void NotifyClick()
        {
            // This filter can also be queried when no press is happening, so the held-input check
            // keeps plain pointer hovering from raising OnDown.
            if (Input.touchCount > 0 || Input.anyKey)
                OnDown.Invoke();
        }
    }
}
