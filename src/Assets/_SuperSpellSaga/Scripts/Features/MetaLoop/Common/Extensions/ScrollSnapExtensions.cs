/*
 * Extends ScrollSnapBase from Unity UI Extensions with two things: page changes that snap the
 * container without scrolling, and a child-add that dispatches to the concrete vertical or
 * horizontal snap type.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Extensions
{
    public static class ScrollSnapExtensions
    {
        public static void JumpToClosestAndGoToTargetScreen(this ScrollSnapBase scrollSnap, int screenIndex)
        {
            // Valid indices run from 0 to _screens-1. Any other index does nothing.
            if (screenIndex <= scrollSnap._screens-1 && screenIndex >= 0)
            {
                // Picks the neighbour of the target on the side of the current page, so GoToScreen
                // covers only the last page. Example: current 0, target 4 jumps to 3 then goes to
                // 4; current 5, target 2 jumps to 3 then goes to 2.
                var intermediateScreenIndex = scrollSnap._currentPage < screenIndex 
                    ? screenIndex - 1 : screenIndex + 1;
                
                GoImmediatelyToScreen(scrollSnap, intermediateScreenIndex);
                scrollSnap.GoToScreen(screenIndex);
            }
        }

        public static void GoImmediatelyToScreen(this ScrollSnapBase scrollSnap, int screenIndex)
        {
            if (screenIndex <= scrollSnap._screens-1 && screenIndex >= 0)
            {
                scrollSnap.CurrentPage = screenIndex;
                var aim = Vector3.zero;
                // Computes the container position for the page into aim and writes it directly to
                // the container. ScreenChange is then called after the page and position are set.
                scrollSnap.GetPositionforPage(screenIndex, ref aim);
                scrollSnap._screensContainer.localPosition = aim;
                scrollSnap.ScreenChange();
            }
        }

        public static void AddChild(this ScrollSnapBase scrollSnap, GameObject gameObject, bool worldPositionStays)
        {
            if (scrollSnap is VerticalScrollSnap verticalScrollSnap)
            {
                verticalScrollSnap.AddChild(gameObject, worldPositionStays);
                return;
            }
            // ScrollSnapBase types that are neither vertical nor horizontal fall through without
            // adding anything.
            if (scrollSnap is HorizontalScrollSnap horizontalScrollSnap)
            {
                horizontalScrollSnap.AddChild(gameObject, worldPositionStays);
                return;
            }
        }
    }
}
