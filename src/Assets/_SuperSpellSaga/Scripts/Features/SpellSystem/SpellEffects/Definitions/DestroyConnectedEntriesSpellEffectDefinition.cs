/*
 * Builds a destroy effect whose selector picks from a RandomGridEntrySelector and hands the pick
 * to a MaximalAmountGridEntrySelectorDecorator with 1. The outermost
 * ConnectedEntriesGridEntrySelectorDecorator then works on that pick. The destruction source is
 * configurable per asset.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyConnectedEntries", menuName = "SuperSpellSaga/Spells/Effects/Destroy Connected Entries", order = 1)]
    public class DestroyConnectedEntriesSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition manaType;
        
        /// <summary>
        /// The initializer only sets the value for newly created assets; saved assets keep whatever
        /// source they store.
        /// </summary>
        [SerializeField]
        private EDestructionSources source = EDestructionSources.Effect;

      
        public override ISpellEffect GetEffect()
        {
            // The 1 is fixed in code rather than exposed as a field, and the connected-entries
            // decorator wraps the amount decorator rather than the other way round.
            IGridEntrySelector gridEntriesSelector =
               new ConnectedEntriesGridEntrySelectorDecorator(
                   new MaximalAmountGridEntrySelectorDecorator(
                       new RandomGridEntrySelector(),1));

            return new DestroyGridEntriesSpellEffect(gridEntriesSelector, manaType, source);
        }
    }
}
