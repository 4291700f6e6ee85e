// Stand-in for the Unity engine's AudioListener: keeps whether all audio is paused; nothing is heard.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
