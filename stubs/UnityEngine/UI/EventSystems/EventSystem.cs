// Stand-in for the Unity engine's EventSystem: the UI event system; the last one enabled is the current one. No input is read: pointer events come from the host calling the handlers.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        [SerializeField]
        private int m_DragThreshold = 10;

        public static EventSystem current { get; set; }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
            base.OnDisable();
        }
    }
}
