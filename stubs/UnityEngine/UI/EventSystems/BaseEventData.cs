// Stand-in for the Unity engine's BaseEventData: the data handed to a UI event handler.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
