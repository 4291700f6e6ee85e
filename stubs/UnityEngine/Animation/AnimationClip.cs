// Stand-in for the Unity engine's AnimationClip: the animation clip asset; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
