/*
 * Base for components that show an on/off state. Subclasses supply UpdateUI, which runs once in
 * Awake with the serialized value and afterwards only when IsActive actually changes, whether it
 * is set directly or through Activate, Deactivate or Toggle.
 */
using UnityEngine;

namespace UnityUtilities.Components.Toggle
{
    public abstract class AToggleComponent : MonoBehaviour
    {
        [SerializeField] private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (value != isActive)
                {
                    isActive = value;
                    UpdateUI(IsActive);
                }
            }
        }

        private void Awake()
        {
            UpdateUI(isActive);
        }

        public void Activate()
        {
            IsActive = true;
        }
        
        public void Deactivate()
        {
            IsActive = false;
        }

        public void Toggle()
        {
            IsActive = !IsActive;
        }

        protected abstract void UpdateUI(bool isActive);
    }
}
