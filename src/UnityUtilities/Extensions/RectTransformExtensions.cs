using UnityEngine;

namespace UnityUtilities.Extensions
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// The component's transform as a RectTransform; null when its object has a plain Transform.
        /// </summary>
        public static RectTransform rectTransform(this Component component)
        {
            return component.transform as RectTransform;
        }
    }
}
