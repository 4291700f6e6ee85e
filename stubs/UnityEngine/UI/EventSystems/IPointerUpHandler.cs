// Stand-in for the Unity engine's IPointerUpHandler: the pointer-up handler that the host calls to raise the event.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
