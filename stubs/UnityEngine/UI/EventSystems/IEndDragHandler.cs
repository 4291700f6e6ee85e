// Stand-in for the Unity engine's IEndDragHandler: the end-drag handler that the host calls to raise the event.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
