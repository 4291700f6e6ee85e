// Stand-in for the Unity engine's StateMachineBehaviour: the script attached to animator states; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
    }
}
