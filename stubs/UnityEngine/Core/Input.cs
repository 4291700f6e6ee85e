// Stand-in for the Unity engine's Input: no keyboard and no touch screen here; no key is pressed and no
// finger touches the screen (a player's gestures come through the EasyTouch stand-in).
namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount => 0;

        public static bool anyKey => false;

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }
    }
}
