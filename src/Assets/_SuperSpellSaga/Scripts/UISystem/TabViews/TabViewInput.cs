/*
 * Turns pointer drags on a TabView into page scrolling. Once a drag passes dragThreshold, it stops
 * any running scroll tween and records the start tab, cursor, content position and time; each
 * later drag event sets ContentPosition to the start position plus the cursor's travel along the
 * view's axis, limited by movementType. On release, a short drag that stayed on its start tab
 * becomes a swipe to the adjacent tab, and any other drag settles on the closest tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    [RequireComponent(typeof(TabView))]
    public class TabViewInput : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private float dragThreshold;
        [SerializeField] private ScrollRect.MovementType movementType;

        [SerializeField] private float minimalSwipeDuration = .01f;
        [SerializeField] private float maximalSwipeDuration = .25f;

        private TabView tabView;

        private float dragStartTime;
        private Vector2 dragStartContentPosition;
        private Vector2 dragStartLocalCursor;
        private int dragStartTabIndex;

        private float velocity;
        private bool isDragging;
        private bool isDragable = true;

        public void SetDraggable(bool isDraggable)
        {
            this.isDragable = isDraggable;
            // Turning dragging off also ends a drag in progress; turning it on does not start one.
            isDragging &= isDraggable;
        }

        public bool IsDraggable()
        {
            return isDragable;
        }

        private void Awake()
        {
            tabView = GetComponent<TabView>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (isDragable)
            {
                // Resetting here makes each new drag pass the threshold again before it moves
                // content.
                isDragging = false;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!isDragable)
            {
                return;
            }

            if (!isDragging)
            {
                // Distance is measured in screen pixels from the press position, so small jitter
                // neither moves content nor interrupts a running scroll.
                var distance = Vector2.Distance(eventData.position, eventData.pressPosition);
                if (distance < dragThreshold)
                {
                    return;
                }

                isDragging = true;
                tabView.StopScrolling();

                // Read after StopScrolling, so the index matches where a stopped tween left the
                // content.
                dragStartTabIndex = tabView.FocusedTabIndex;
                dragStartLocalCursor = Vector2.zero;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(tabView.Viewport, eventData.position,
                                                                        eventData.pressEventCamera,
                                                                        out dragStartLocalCursor);

                dragStartContentPosition = tabView.ContentPosition;
                dragStartTime = Time.time;
            }

            var axis = (int) tabView.Orientation;
            var pointerPosition = eventData.position;

            Vector2 localCursor;
            // Only the left button moves content, and events whose point cannot be converted into
            // viewport space are ignored.
            if (eventData.button != PointerEventData.InputButton.Left ||
                !RectTransformUtility.ScreenPointToLocalPointInRectangle(tabView.Viewport, pointerPosition,
                                                                         eventData.pressEventCamera,
                                                                         out localCursor))
            {
                return;
            }

            var localPosition = tabView.ContentPosition;
            // Content follows the cursor's travel since the drag began, e.g. start -820 and cursor
            // moving from 300 to 100 gives -1020.
            var newContentPosition = dragStartContentPosition[axis] + (localCursor[axis] - dragStartLocalCursor[axis]);

            ApplyMovementType(axis, ref newContentPosition);

            localPosition[axis] = newContentPosition;
            tabView.ContentPosition = localPosition;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!isDragable)
            {
                return;
            }

            var axis = (int) tabView.Orientation;
            var timeElapsed = Time.time - dragStartTime;
            // A swipe needs focus still on the start tab and a duration within the limits, by
            // default 0.01 to 0.25 seconds. A positive difference means the pointer moved right or
            // up, which goes to the previous tab.
            if (tabView.FocusedTabIndex == dragStartTabIndex && timeElapsed >= minimalSwipeDuration &&
                timeElapsed <= maximalSwipeDuration)
            {
                var valueDifference = eventData.position[axis] - eventData.pressPosition[axis];
                if (valueDifference > 0)
                {
                    tabView.ScrollToPreviousTab();
                }
                else
                {
                    tabView.ScrollToNextTab();
                }
            }
            else
            {
                // Longer drags, or drags that already reached another tab, settle on the nearest
                // page.
                tabView.ScrollToClosestTab();
            }
        }

        private void ApplyMovementType(int axis, ref float newContentPosition)
        {
            if (movementType == ScrollRect.MovementType.Unrestricted)
            {
                return;
            }

            if (movementType == ScrollRect.MovementType.Clamped)
            {
                // Keeps content between -(content size - viewport size) and 0, e.g. 3 tabs 800
                // wide with spacing 20 allow -1640 to 0.
                newContentPosition = Mathf.Clamp(newContentPosition,
                                                 -(tabView.ContentRect.size[axis] - tabView.ViewportRect.size[axis]), 0f);
            }
            else if (movementType == ScrollRect.MovementType.Elastic)
            {
                // Beyond the bounds only a damped share of this event's step from the current
                // position is applied.
                var distance = newContentPosition - tabView.ContentPosition[axis];

                var minPosition = -(tabView.ContentRect.size[axis] - tabView.ViewportRect.size[axis]);
                var maxPosition = 0f;

                if (newContentPosition < minPosition)
                {
                    var overStretching = Mathf.Abs(newContentPosition - minPosition);
                    // E.g. 200 past the end with an 800 viewport gives damping 0.75, so a 40 step
                    // moves 30.
                    var damping1 = GetDamping(overStretching, tabView.ViewportRect.size[axis]);

                    newContentPosition = tabView.ContentPosition[axis] + (distance * damping1);
                }
                else if (newContentPosition > maxPosition)
                {
                    var overStretching = newContentPosition - maxPosition;
                    var damping = GetDamping(overStretching, tabView.ViewportRect.size[axis]);

                    newContentPosition = tabView.ContentPosition[axis] + (distance * damping);
                }
            }
        }

        private float GetDamping(float overStretching, float viewSize)
        {
            var factor = overStretching / viewSize;
            // At one full viewport of overstretch or more the damping reaches 0, so content stops
            // moving further out.
            return Mathf.Clamp01(1f - factor);
        }
    }
}
