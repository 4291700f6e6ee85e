/*
 * Reflects the toggle state by activating one of two GameObjects and deactivating the other, so
 * one is shown and the other hidden.
 */
using UnityEngine;
using UnityUtilities.Components.Toggle;

namespace UnityUtilities.Components
{
    public class ToggleableGameObject : AToggleComponent
    {
        [SerializeField] private GameObject activeState;
        [SerializeField] private GameObject inactiveState;

        protected override void UpdateUI(bool isActive)
        {
            activeState.SetActive(isActive);
            inactiveState.SetActive(!isActive);
        }
    }
}
