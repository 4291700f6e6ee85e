// Stand-in for the Unity engine's IPointerDownHandler: the pointer-down handler that the host calls to raise the event.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
