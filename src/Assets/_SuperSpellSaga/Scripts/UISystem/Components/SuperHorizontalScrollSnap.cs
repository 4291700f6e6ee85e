/*
 * A HorizontalScrollSnap that supplies its own end-of-drag decision: advance one page, follow a
 * fast swipe, or snap back to the page the drag started on.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    public class SuperHorizontalScrollSnap : HorizontalScrollSnap, IEndDragHandler
    {
        /// <summary>
        /// This is true when the horizontal velocity lies strictly between startingSpeed and the
        /// swipe threshold on either side. With 0 it means |v| &lt; SwipeVelocityThreshold, and
        /// exactly zero velocity gives false.
        /// </summary>
        private bool IsRectMovingSlowerThanThreshold(float startingSpeed)
        {
            return (_scroll_rect.velocity.x > startingSpeed && _scroll_rect.velocity.x < SwipeVelocityThreshold) || (_scroll_rect.velocity.x < startingSpeed && _scroll_rect.velocity.x > -SwipeVelocityThreshold);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Clears the base class's pointer-down flag first, so its update logic knows the drag
            // has ended.
            _pointerDown = false;
            if (_scroll_rect.horizontal)
            {
                // Measures how far the content has moved since the drag began, in the container's
                // local units.
                float _distance = Vector3.Distance(_startPosition, _screensContainer.localPosition);

                //This is a fix when the velocity is still high, but the user has stopped dragging
                if (_distance > panelDimensions.width / 2)
                {
                    //If it's still high, but the user has stopped moving, just follow velocity                  
                    if (_startPosition.x - _screensContainer.localPosition.x > 0)
                        NextScreen();
                    else
                        PreviousScreen();
                }
                else
                {
                    // A fast swipe needs the velocity to be at or above the threshold (or zero),
                    // UseFastSwipe on, and a distance below one panel width plus
                    // FastSwipeThreshold. Velocity is zeroed so inertia does not carry past the
                    // chosen page.
                    if (!IsRectMovingSlowerThanThreshold(0) && UseFastSwipe && _distance < panelDimensions.width + FastSwipeThreshold)
                    {
                        _scroll_rect.velocity = Vector3.zero;

                        // A positive difference means the content moved left, which maps to the
                        // next page.
                        if (_startPosition.x - _screensContainer.localPosition.x > 0)
                            NextScreen();
                        else
                            PreviousScreen();
                    }
                    else
                    {
                        // Otherwise the view snaps back to the page under the drag's start
                        // position.
                        int _goToScreen = GetPageforPosition(_startPosition);
                        GoToScreen(_goToScreen);
                    }
                }
            }
        }
    }
}
