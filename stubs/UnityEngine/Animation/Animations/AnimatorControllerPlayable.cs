// Stand-in for the Unity engine's AnimatorControllerPlayable: the playable of an animator controller; nothing is drawn or played, it keeps the values set on it.
using UnityEngine;

namespace UnityEngine.Animations
{
    public struct AnimatorControllerPlayable
    {
    }
}
