// Stand-in for the touch input library's EasyTouch: the gesture events the game listens to. Nothing
// reads a screen here: the host raises each gesture through the Raise hooks below; GetTouchCount reports
// the engine's touch count.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public static class EasyTouch
    {
        /// <summary>A finger went down.</summary>
        public static event GestureHandler On_TouchStart;

        /// <summary>A finger is held down (each frame).</summary>
        public static event GestureHandler On_TouchDown;

        /// <summary>A finger went up.</summary>
        public static event GestureHandler On_TouchUp;

        /// <summary>A short touch ended without moving.</summary>
        public static event GestureHandler On_SimpleTap;

        /// <summary>A touch that started on a picked object began to move.</summary>
        public static event GestureHandler On_DragStart;

        /// <summary>A touch that started on nothing picked began to move.</summary>
        public static event GestureHandler On_SwipeStart;

        /// <summary>A swipe moved.</summary>
        public static event GestureHandler On_Swipe;

        /// <summary>The number of fingers on the screen.</summary>
        public static int GetTouchCount()
        {
            return Input.touchCount;
        }

        // The settings below steer how the library finds the UI element and object under a touch. Here the
        // host says that itself in each Gesture, so they change nothing.

        public static void SetUICompatibily(bool value)
        {
        }

        public static void SetEnableUIDetection(bool value)
        {
        }

        public static void SetAutoUpdateUI(bool value)
        {
        }

        public static void SetEnableAutoSelect(bool value)
        {
        }

        /// <summary>Host hook: raises On_TouchStart with the gesture.</summary>
        public static void RaiseTouchStart(Gesture gesture)
        {
            On_TouchStart?.Invoke(gesture);
        }

        /// <summary>Host hook: raises On_TouchDown with the gesture.</summary>
        public static void RaiseTouchDown(Gesture gesture)
        {
            On_TouchDown?.Invoke(gesture);
        }

        /// <summary>Host hook: raises On_TouchUp with the gesture.</summary>
        public static void RaiseTouchUp(Gesture gesture)
        {
            On_TouchUp?.Invoke(gesture);
        }

        /// <summary>Host hook: raises On_SimpleTap with the gesture.</summary>
        public static void RaiseSimpleTap(Gesture gesture)
        {
            On_SimpleTap?.Invoke(gesture);
        }

        /// <summary>Host hook: raises On_DragStart with the gesture.</summary>
        public static void RaiseDragStart(Gesture gesture)
        {
            On_DragStart?.Invoke(gesture);
        }

        /// <summary>Host hook: raises On_SwipeStart with the gesture.</summary>
        public static void RaiseSwipeStart(Gesture gesture)
        {
            On_SwipeStart?.Invoke(gesture);
        }

        /// <summary>Host hook: raises On_Swipe with the gesture.</summary>
        public static void RaiseSwipe(Gesture gesture)
        {
            On_Swipe?.Invoke(gesture);
        }
    }
}
