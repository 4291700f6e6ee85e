// Stand-in for the Unity engine's AnimatorControllerPlayable: the playable of an animator controller, handed to state messages.
namespace UnityEngine.Animations
{
    public struct AnimatorControllerPlayable
    {
    }
}
