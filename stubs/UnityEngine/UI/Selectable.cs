// Stand-in for the Unity engine's Selectable: the base of the interactive UI controls, keeping whether it is interactable and its target graphic.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        [SerializeField]
        private Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        /// <summary>
        /// True while the control is active, enabled and interactable.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && isActiveAndEnabled;
        }
    }
}
