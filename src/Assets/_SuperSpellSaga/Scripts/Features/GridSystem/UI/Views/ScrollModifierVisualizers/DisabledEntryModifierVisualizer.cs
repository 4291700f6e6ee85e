/*
 * On every modifier update, shows the disabled overlay while the entry's modifier map contains a
 * DisableGridEntryModifier and hides it otherwise.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollModifierVisualizers
{
    public class DisabledEntryModifierVisualizer : AEntryModifierVisualizer
    {
        [SerializeField]
        private GameObject disabledState;

        protected override void UpdatedState(EntryModifierMap modifierMap)
        {
            disabledState.SetActive(modifierMap.HasModifier<DisableGridEntryModifier>());
        }
    }
}
