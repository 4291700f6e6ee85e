/*
 * Builds a destroy effect over the entries chosen by a RowGridEntrySelector for the configured
 * row. The effect is credited to manaType with a destruction source that defaults to Effect for
 * new assets.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyGridRow", menuName = "SuperSpellSaga/Spells/Effects/Destroy grid row", order = 1)]
    public class DestroyGridRowSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition manaType;

        /// <summary>
        /// Passed straight to RowGridEntrySelector; no range check against the grid's size happens
        /// here.
        /// </summary>
        [SerializeField]
        private ObscuredInt row;
        
        [SerializeField]
        private EDestructionSources source = EDestructionSources.Effect;

      
        public override ISpellEffect GetEffect()
        {
            return new DestroyGridEntriesSpellEffect(new RowGridEntrySelector(row), manaType, source);
        }
    }
}
