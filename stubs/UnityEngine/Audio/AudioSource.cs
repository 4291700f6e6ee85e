// Stand-in for the Unity engine's AudioSource: the audio source; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
    }
}
