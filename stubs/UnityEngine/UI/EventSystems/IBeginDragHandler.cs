// Stand-in for the Unity engine's IBeginDragHandler: the begin-drag handler that the host calls to raise the event.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
