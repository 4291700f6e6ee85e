/*
 * Shows one of two sprites on a UI Image to reflect the toggle state, swapping image.sprite
 * whenever the base component reports the state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityUtilities.Components.Toggle
{
    public class ToggleImage : AToggleComponent
    {
        [SerializeField] private Sprite active;
        [SerializeField] private Sprite inactive;
        [SerializeField] private Image image;
        [SerializeField] private GameObject inactiveState;

        protected override void UpdateUI(bool isActive)
        {
            image.sprite = isActive ? active : inactive;
        }
    }
}
