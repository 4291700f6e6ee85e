/*
 * Moves a ScrollRect's content so that a target RectTransform's centre lines up with the
 * viewport's centre, either instantly or with a DOTween normalized-position tween.
 * GetNormalizedPositionForTarget turns the offset between the two centres into a
 * normalized-position change for each enabled axis, clamped to 0..1. At most one tween is tracked.
 * ScrollToNormalizedPosition and JumpTo(Vector2) stop it before moving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using DG.Tweening;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectScroller : MonoBehaviour
    {
        private ScrollRect _scrollRect;
        private Tweener runningTweener;

        /// <summary>
        /// Looks up the ScrollRect lazily on first use; RequireComponent guarantees one exists.
        /// </summary>
        protected ScrollRect scrollRect
        {
            get
            {
                if (_scrollRect == null)
                {
                    _scrollRect = GetComponent<ScrollRect>();
                }
                return _scrollRect;
            }
        }

        public void JumpTo(RectTransform rectTransform)
        {
            Vector2 normaledPosition = GetNormalizedPositionForTarget(rectTransform);

            scrollRect.normalizedPosition = normaledPosition;
        }

        public Vector2 GetNormalizedPositionForTarget(RectTransform target)
        {
            RectTransform scrollRectTransform = scrollRect.rectTransform();
            Vector3 targetLocation = GetWorldPointInWidget(scrollRectTransform, GetWidgetWorldPoint(target));

            Vector3 viewportLocation = GetWorldPointInWidget(scrollRectTransform, GetWidgetWorldPoint(scrollRect.viewport));
            // Both centres are in the scroll rect's local space. Delta is how far the content must
            // move; for example, a target 300 units below the viewport centre gives delta.y = 300.
            Vector3 delta = viewportLocation - targetLocation;

            delta.z = 0;
            if (!scrollRect.horizontal)
            {
                delta.x = 0;
            }
            if (!scrollRect.vertical)
            {
                delta.y = 0;
            }

            // The scrollable range is the content size minus the scroll rect's own size. It is
            // zero when they match, and the division below guards against that.
            Vector2 maxScrollDelta = new Vector2(scrollRect.content.rect.size.x - scrollRectTransform.rect.size.x, scrollRect.content.rect.size.y - scrollRectTransform.rect.size.y);

            Vector2 normalizedDiff = new Vector2(
              maxScrollDelta.x == 0 ? 0 : delta.x / maxScrollDelta.x,
              maxScrollDelta.y == 0 ? 0 : delta.y / maxScrollDelta.y);

            // For example, content 1100 high in a rect 100 high gives a range of 1000, and delta.y
            // 300 becomes 0.3. Starting from the top (1), the result is 0.7.
            Vector2 normaledPosition = this.scrollRect.normalizedPosition - normalizedDiff;

            normaledPosition.x = Mathf.Clamp01(normaledPosition.x);
            normaledPosition.y = Mathf.Clamp01(normaledPosition.y);

            return normaledPosition;
        }

        public void JumpTo(Vector2 normalizedPosition)
        {
            StopScrolling();
            scrollRect.normalizedPosition = normalizedPosition;
        }

        public void ScrollTo(RectTransform rectTransform, float duration, Ease ease = Ease.Linear)
        {
            // A duration of zero or less takes the instant path, with no tween.
            if (duration > 0)
            {
                Vector2 normaledPosition = GetNormalizedPositionForTarget(rectTransform);

                ScrollToNormalizedPosition(normaledPosition, duration, false, ease);
            }
            else
            {
                JumpTo(rectTransform);
            }
        }

        public void ScrollToNormalizedPosition(Vector2 normalizedTargetPosition, float duration, bool snap = false, Ease ease = Ease.Linear)
        {
            StopScrolling();
            runningTweener = scrollRect.DONormalizedPos(normalizedTargetPosition, duration, snap).SetEase(ease);
        }

        private Vector3 GetWidgetWorldPoint(RectTransform target)
        {
            // Shifts from the pivot to the rect's centre; for example, pivot (0,1) on a 200x100
            // rect gives (100,-50).
            var pivotOffset = new Vector3(
                (0.5f - target.pivot.x) * target.rect.size.x,
                (0.5f - target.pivot.y) * target.rect.size.y,
                0f);
            Vector3 localPosition = target.localPosition + pivotOffset;
            // Converts through the parent, so the target must have a parent.
            return target.parent.TransformPoint(localPosition);
        }

        private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
        {
            return target.InverseTransformPoint(worldPoint);
        }

        public void StopScrolling()
        {
            // A tween that has already completed is left in the field, and only a running one is
            // killed.
            if (runningTweener != null && !runningTweener.IsComplete())
            {
                runningTweener.Kill();
                runningTweener = null;
            }
        }

        /// <summary>
        /// Lets the player drag the scroll rect or not, on the axes it was set up with.
        /// </summary>
        public void SetScrollable(bool isScrollable)
        {
            scrollRect.enabled = isScrollable;
        }

        /// <summary>
        /// Turns each drag axis on or off. GetNormalizedPositionForTarget ignores any disabled
        /// axis.
        /// </summary>
        public void SetScrollable(bool vertical, bool horizontal)
        {
            scrollRect.vertical = vertical;
            scrollRect.horizontal = horizontal;
        }
    }
}
