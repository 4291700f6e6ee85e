// Stand-in for the Unity engine's IDragHandler: the drag handler that the host calls to raise the event.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
