// Stand-in for the Unity engine's AudioListener: the audio listener; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
