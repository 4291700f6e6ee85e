// Stand-in for the Unity engine's Screen: the size and density of a screen that the host may set;
// SetResolution keeps the size asked for.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1080;

        public static int height { get; private set; } = 1920;

        public static float dpi { get; set; } = 440f;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
