// Stand-in for the Unity engine's EventSystem: the UI event system. The current one is the one last set, or else the first enabled one on an active object. No input is read: pointer events come from the host calling the handlers.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        [SerializeField]
        private int m_DragThreshold = 10;

        public static EventSystem current
        {
            get
            {
                if (s_Current == null || !s_Current.isActiveAndEnabled)
                {
                    s_Current = null;
                    foreach (EventSystem eventSystem in FindObjectsOfType<EventSystem>())
                    {
                        if (eventSystem.isActiveAndEnabled)
                        {
                            s_Current = eventSystem;
                            break;
                        }
                    }
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }
    }
}
