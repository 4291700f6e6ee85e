// Stand-in for the Unity engine's Input: key and touch state that the host sets between frames
// (Host.SetKey, Host.SetTouchCount); a key is "down" or "up" during the frame after it changed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Released = new HashSet<KeyCode>();

        public static int touchCount { get; private set; }

        public static bool anyKey => Held.Count > 0 || touchCount > 0;

        public static bool GetKeyDown(KeyCode key)
        {
            return Pressed.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Released.Contains(key);
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && Held.Add(key))
            {
                Pressed.Add(key);
            }
            else if (!down && Held.Remove(key))
            {
                Released.Add(key);
            }
        }

        internal static void SetTouchCount(int count)
        {
            touchCount = count;
        }

        internal static void EndFrame()
        {
            Pressed.Clear();
            Released.Clear();
        }

        internal static void Reset()
        {
            Held.Clear();
            EndFrame();
            touchCount = 0;
        }
    }
}
