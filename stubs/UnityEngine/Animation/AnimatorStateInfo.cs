// Stand-in for the Unity engine's AnimatorStateInfo: the state info of an animator layer; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }
}
