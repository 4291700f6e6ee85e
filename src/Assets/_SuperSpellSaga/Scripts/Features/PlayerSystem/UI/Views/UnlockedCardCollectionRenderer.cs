/*
 * A collection renderer for spell definitions. Its only addition is handing the base class the
 * UnlockedCardRenderer prefab assigned in the Inspector, through the GetRendererPrefab override.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class UnlockedCardCollectionRenderer : ACollectionRendererComponent<SpellDefinition> {
        [UnityEngine.SerializeField]
        private UnlockedCardRenderer rendererPrefab;

        protected override ARendererComponent<SpellDefinition> GetRendererPrefab() {
            return rendererPrefab;
        }
    }
}
