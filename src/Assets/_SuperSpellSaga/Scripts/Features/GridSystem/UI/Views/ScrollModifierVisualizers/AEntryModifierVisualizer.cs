/*
 * Base for components that redraw one aspect of an entry whenever its modifier map changes. The
 * object stays hidden until SetData binds an entry. SetData then unsubscribes from the previous
 * entry, subscribes to the map's update signal, and calls UpdatedState once so the view shows the
 * current modifiers straight away. Subclasses implement only UpdatedState.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityEngine;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollModifierVisualizers
{
    public abstract class AEntryModifierVisualizer : ARendererComponent<IGridEntry>
    {
        private IGridEntry entry;

        protected virtual void Awake()
        {
            gameObject.SetActive(false);
        }

        public override void SetData(IGridEntry data)
        {
            gameObject.SetActive(true);
            // Must come before entry is replaced, since it unsubscribes through the old entry.
            Detach();
            entry = data;
            entry.Attachment.ModifierMap.ModifierUpdatedSignal.AddListener(OnModifierUpdated);
            UpdatedState(entry.Attachment.ModifierMap);   
        }

        private void OnDestroy()
        {
            // Removes the listener so the map no longer calls into a destroyed component.
            Detach();
        }

        private void Detach()
        {
            if(entry != null)
            {
                entry.Attachment.ModifierMap.ModifierUpdatedSignal.RemoveListener(OnModifierUpdated);    
            }
        }

        private void OnModifierUpdated()
        {
            UpdatedState(entry.Attachment.ModifierMap);            
        }

        protected abstract void UpdatedState(EntryModifierMap modifierMap);
    }
}
