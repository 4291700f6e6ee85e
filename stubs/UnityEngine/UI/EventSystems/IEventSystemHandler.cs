// Stand-in for the Unity engine's IEventSystemHandler: the marker of UI event handlers.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
