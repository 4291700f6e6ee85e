// Stand-in for the Unity engine's Animation: the legacy animation component; nothing is drawn or played, it keeps the values set on it.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
    }
}
