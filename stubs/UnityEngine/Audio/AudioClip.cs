// Stand-in for the Unity engine's AudioClip: the audio clip asset; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
