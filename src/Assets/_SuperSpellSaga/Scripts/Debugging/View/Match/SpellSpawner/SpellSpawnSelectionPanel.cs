/*
 * Lists spell definitions using entryPrefab as the renderer and routes every entry's selection
 * into the panel's single SpellSelectedSignal, which SpellSpawnerPanel listens to.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.api;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class SpellSpawnSelectionPanel : ACollectionRendererComponent<SpellDefinition>
    {
        [SerializeField]
        private SpellSelectionEntry entryPrefab;
        
        public readonly Signal<SpellDefinition> SpellSelectedSignal = new Signal<SpellDefinition>();

        protected override void OnBeforeApplyDataToRenderer(ARendererComponent<SpellDefinition> renderer)
        {
            base.OnBeforeApplyDataToRenderer(renderer);

            // Before its data arrives, each entry gets the panel's shared signal, so listeners
            // subscribe once here rather than once per entry.
            var entry = (renderer as SpellSelectionEntry);
            entry.SelectionSignal = SpellSelectedSignal;
        }

        protected override ARendererComponent<SpellDefinition> GetRendererPrefab()
        {
            return entryPrefab;
        }
    }
}
