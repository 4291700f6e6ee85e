// Stand-in for the UI extensions library's ScrollRect helpers: ScrollToElement scrolls a ScrollRect,
// through a tween, until an element of its content sits in the middle of the view (as far as the
// content reaches).
using DG.Tweening;

namespace UnityEngine.UI.Extensions
{
    public static class ScrollRectExtensions
    {
        /// <summary>After delay seconds, scrolls over duration seconds so the element's centre comes to the view's centre.</summary>
        public static void ScrollToElement(this ScrollRect scrollRect, Transform element, float delay, float duration)
        {
            RectTransform view = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
            RectTransform content = scrollRect.content;
            Vector3 offset = (Vector3)Centre(view.rect) - view.InverseTransformPoint(CentreInWorld(element));

            Vector2 target = scrollRect.normalizedPosition;
            for (int axis = 0; axis < 2; axis++)
            {
                bool scrolls = axis == 0 ? scrollRect.horizontal : scrollRect.vertical;
                float hiddenLength = content.rect.size[axis] * content.localScale[axis] - view.rect.size[axis];
                if (scrolls && hiddenLength > 0f)
                {
                    target[axis] = Mathf.Clamp01(target[axis] - offset[axis] / hiddenLength);
                }
            }
            scrollRect.DONormalizedPos(target, duration).SetDelay(delay);
        }

        private static Vector3 CentreInWorld(Transform element)
        {
            var rectTransform = element as RectTransform;
            return rectTransform != null ? rectTransform.TransformPoint(Centre(rectTransform.rect)) : element.position;
        }

        private static Vector2 Centre(Rect area)
        {
            return new Vector2(area.x + area.width / 2f, area.y + area.height / 2f);
        }
    }
}
