// Stand-in for the Unity engine's PointerEventData: the data of a pointer event, filled by whoever raises the event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 pressPosition { get; set; }

        public Camera pressEventCamera { get; set; }

        public InputButton button { get; set; }

        public RaycastResult pointerPressRaycast { get; set; }
    }
}
