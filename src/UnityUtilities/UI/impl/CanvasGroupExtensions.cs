/*
 * Shows or hides a whole UI group at once. Hidden means fully transparent and ignoring raycasts
 * and input, so the group neither draws nor blocks clicks on what lies behind it.
 */
using UnityEngine;

namespace UnityUtilities.UI.impl
{
    public static class CanvasGroupExtensions
    {
        public static void SetVisible(this CanvasGroup canvasGroup, bool isVisible)
        {
            if (isVisible)
            {
                canvasGroup.alpha = 1f;
                canvasGroup.blocksRaycasts = true;
                canvasGroup.interactable = true;
            }
            else
            {
                canvasGroup.alpha = 0f;
                canvasGroup.blocksRaycasts = false;
                canvasGroup.interactable = false;
            }
        }
    }
}
