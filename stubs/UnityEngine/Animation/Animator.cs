// Stand-in for the Unity engine's Animator: the animator; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }
}
