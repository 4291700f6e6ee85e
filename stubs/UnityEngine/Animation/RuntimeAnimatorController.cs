// Stand-in for the Unity engine's RuntimeAnimatorController: the animator controller asset; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
