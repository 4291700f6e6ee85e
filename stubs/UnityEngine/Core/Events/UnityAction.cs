// Stand-in for the Unity engine's UnityAction: a callback with no arguments, as UnityEvent takes.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
