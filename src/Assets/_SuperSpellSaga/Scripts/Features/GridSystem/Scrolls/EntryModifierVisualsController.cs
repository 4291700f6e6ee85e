/*
 * Shows one visual per modifier id for a grid entry. SetData binds to an entry's modifier map,
 * builds visualizers for the modifiers already present, and then keeps them in step through the
 * map's add and remove signals. Visualizers are keyed by modifier id, so several modifiers that
 * share an id also share one visualizer. That visualizer stays until the map reports none of that
 * id left. Detach must run before a new entry is bound and when the object is destroyed; otherwise
 * the old map's signals keep calling into this component.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
    public class EntryModifierVisualsController : ARendererComponent<IGridEntry>
    {
        private IGridEntry entry;
        private Dictionary<ObscuredInt, IVisualizer> visualizers;

        private void Awake()
        {
            visualizers = new Dictionary<ObscuredInt, IVisualizer>();
        }

        public override void SetData(IGridEntry data)
        {
            // Unsubscribes from the previous entry first and drops the visualizers created for it.
            Detach();
            foreach(IVisualizer visualizer in visualizers.Values)
            {
                if(visualizer != null)
                {
                    visualizer.Detach();
                }
            }
            visualizers.Clear();
            entry = data;
            // Listeners are added before the current modifiers are read. data must not be null,
            // because its attachment is read straight away.
            entry.Attachment.ModifierMap.ModifierAddedSignal.AddListener(OnModifierAdded);
            entry.Attachment.ModifierMap.ModifierRemovedSignal.AddListener(OnModifierRemoved);
            // The list is borrowed from a shared pool and handed back at the end, so nothing may
            // keep a reference to it after SetData returns.
            List<IGridEntryModifier> modifiers = ListPool<IGridEntryModifier>.Get();
            entry.Attachment.ModifierMap.GetModifiers(modifiers);  
            foreach(IGridEntryModifier modifier in modifiers)
            {
                OnModifierAdded(modifier);    
            }
            ListPool<IGridEntryModifier>.Pool(modifiers);    
        }

        private void OnDestroy()
        {
            Detach();
        }

        private void Detach()
        {
            if(entry != null)
            {
                entry.Attachment.ModifierMap.ModifierAddedSignal.RemoveListener(OnModifierAdded);
                entry.Attachment.ModifierMap.ModifierRemovedSignal.RemoveListener(OnModifierRemoved);
            }
        }

        private void OnModifierAdded(IGridEntryModifier modifier)
        {
            // A modifier whose id is already shown adds nothing and reuses the existing
            // visualizer.
            if(!visualizers.ContainsKey(modifier.ModifierId))
            {
                IVisualizer visualizer = modifier.VisualizerFactory.CreateVisualizer();    
                visualizer.AttachTo(transform);
                visualizers.Add(modifier.ModifierId, visualizer);    
            }
        }

        private void OnModifierRemoved(IGridEntryModifier modifier)
        {
            // Example: two modifiers with id 5 share one visualizer. If the count is 1 when the
            // first removal signal arrives, the visualizer stays. Once it is 0, the visualizer is
            // detached and dropped.
            int modifierCount = entry.Attachment.ModifierMap.GetModifierCount(modifier.ModifierId);
            if(modifierCount == 0)
            {
                IVisualizer visualizer;
                if(visualizers.TryGetValue(modifier.ModifierId, out visualizer) && visualizer != null)
                {
                    visualizer.Detach();
                }
                visualizers.Remove(modifier.ModifierId);
            }      
        }
    }
}
