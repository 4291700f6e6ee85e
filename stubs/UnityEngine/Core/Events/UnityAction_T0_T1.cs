// Stand-in for the Unity engine's UnityAction<T0, T1>: a callback with two arguments (SceneManager's events).
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
