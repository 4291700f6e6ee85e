/*
 * Lists mana definitions and forwards a click on any entry through one panel-level signal. The
 * panel subscribes to an entry's signal just before data is applied to it and unsubscribes just
 * before the entry goes back to the pool. A reused entry therefore has one listener at most.
 */
using Assets._SuperSpellSaga.Scripts.Debugging.View.Match.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using UnityEngine;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class ManaCategorySelectionPanel : ACollectionRendererComponent<ManaDefinition>
    {
        [SerializeField]
        private ManaCategorySelectionEntry entryPrefab;

        public readonly Signal<ManaDefinition> ManaSelectedSignal = new Signal<ManaDefinition>();

        protected override void OnBeforeApplyDataToRenderer(ARendererComponent<ManaDefinition> renderer)
        {
            base.OnBeforeApplyDataToRenderer(renderer);
            // The cast assumes each renderer is an instance of entryPrefab, which
            // GetRendererPrefab supplies.
            ManaCategorySelectionEntry entry = renderer as ManaCategorySelectionEntry;
            entry.SelectedSignal.AddListener(OnManaSelected);
        }

        private void OnManaSelected(ManaDefinition mana)
        {
            ManaSelectedSignal.Dispatch(mana);
        }

        protected override void OnBeforePoolRenderer(ARendererComponent<ManaDefinition> renderer)
        {
            // Removing the listener here keeps it balanced with the add above. Otherwise an entry
            // that came back from the pool would dispatch the selection twice.
            base.OnBeforePoolRenderer(renderer);
            ManaCategorySelectionEntry entry = renderer as ManaCategorySelectionEntry;
            entry.SelectedSignal.RemoveListener(OnManaSelected);
        }

        protected override ARendererComponent<ManaDefinition> GetRendererPrefab()
        {
            return entryPrefab;
        }
    }
}
