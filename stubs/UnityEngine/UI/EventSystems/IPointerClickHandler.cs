// Stand-in for the Unity engine's IPointerClickHandler: the click handler that the host calls to raise the event.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
