/*
 * Token counterpart of the spell list: it renders TokenDefinitions with entryPrefab, hands each
 * entry the shared TokenSelectedSignal before its data is applied, and clears it again when the
 * entry is returned to the pool.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.api;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class TokenSelectionPanel : ACollectionRendererComponent<TokenDefinition>
    {
        [SerializeField]
        private TokenSelectionEntry entryPrefab;

        public readonly Signal<TokenDefinition> TokenSelectedSignal = new Signal<TokenDefinition>();

        protected override void OnBeforeApplyDataToRenderer(ARendererComponent<TokenDefinition> renderer)
        {
            base.OnBeforeApplyDataToRenderer(renderer);

            var entry = (renderer as TokenSelectionEntry);
            entry.SelectionSignal = TokenSelectedSignal;
        }

        protected override void OnBeforePoolRenderer(ARendererComponent<TokenDefinition> renderer)
        {
            base.OnBeforePoolRenderer(renderer);
            var entry = (renderer as TokenSelectionEntry);
            // Clearing the reference means a pooled entry no longer holds this panel's signal; it
            // gets the signal again when reused.
            entry.SelectionSignal = null;
        }

        protected override ARendererComponent<TokenDefinition> GetRendererPrefab()
        {
            return entryPrefab;
        }
    }
}
