/*
 * Base for an on/off debug button: a click flips a bool, subclasses react through UpdateState, and
 * the button graphic takes the active or inactive colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.Debugging.Views {
    public abstract class DebugToggle : MonoBehaviour {
        [SerializeField] Button button;
        [SerializeField] Color activeColor = Color.green;
        [SerializeField] Color inactiveColor = Color.red;
        [SerializeField] bool defaultState;
        
        protected bool state { get; private set; }
        
        void Awake() {
            button.onClick.AddListener(Toggle);
            SetState(defaultState);
        }

        public void Toggle() {
            SetState(!state);
        }
        
        public void SetState(bool isActive) {
            // Equal values return early, skipping UpdateState and the colour; since state starts
            // false, a false defaultState in Awake applies nothing.
            if(isActive == state) return;
            
            state = isActive;
            UpdateState(state);
            button.targetGraphic.color = state ? activeColor : inactiveColor;
        }

        protected abstract void UpdateState(bool isActive);
    }
}
