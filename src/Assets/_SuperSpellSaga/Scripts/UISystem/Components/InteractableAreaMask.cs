/*
 * Acts as a raycast filter that lets input through this object's graphic inside any listed
 * RectTransform and blocks it everywhere else. Areas can be added, removed or cleared at runtime.
 * An empty list blocks every point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    public class InteractableAreaMask : MonoBehaviour, ICanvasRaycastFilter
    {
        [Tooltip("The list of RectTransforms that define the clickable area")]
        [SerializeField]
        private List<RectTransform> interactableAreas;

        public void ClearArea()
        {
            interactableAreas.Clear();
        }

        public void AddArea(RectTransform rectTransform)
        {
            interactableAreas.Add(rectTransform);
        }

        public void RemoveArea(RectTransform rectTransform)
        {
            interactableAreas.Remove(rectTransform);
        }

        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            // Each area converts the screen point into its own local space, and the point is
            // tested against its rect there. This holds for areas anywhere in the hierarchy,
            // including rotated or scaled ones.
            foreach (RectTransform rect in interactableAreas)
            {
                Vector2 localMousePosition;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPoint, eventCamera, out localMousePosition);

                if (rect.rect.Contains(localMousePosition))
                {
                    // False means the point is not a hit on this graphic, so the raycast reaches
                    // whatever lies underneath.
                    return false;
                }
            }
            return true;
        }
    }
}
