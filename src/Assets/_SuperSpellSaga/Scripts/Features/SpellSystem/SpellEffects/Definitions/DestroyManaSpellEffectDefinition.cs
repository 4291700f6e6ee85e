/*
 * Builds a destroy effect over entries from a ManaGridEntrySelector. Those entries are filtered by
 * targetManaTypes, randomized, and then handed to a MaximalAmountGridEntrySelectorDecorator with
 * amount. The destroy effect is wrapped in a single-item SpellEffectSequence and credited to
 * manaType with the Effect source.
 */
using Collections.Filtering.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_RemoveMana", menuName = "SuperSpellSaga/Spells/Effects/Remove mana", order = 1)]
    public class DestroyManaSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt amount;
        
        [SerializeField]
        private ManaDefinition manaType;

        [SerializeField]
        [Tooltip("If null all mana types are used!")]
        private ManaDefinition[] targetManaTypes;


        public override ISpellEffect GetEffect()
        {
            CompositeFilter<IGridEntry> filter = new CompositeFilter<IGridEntry>();
            // The array goes to the filter unchecked, null or empty included.
            filter.Add(new ManaTypeGridEntryFilter(targetManaTypes));

            // Inside out: mana source, filter, randomizer, then amount. Randomizing happens after
            // filtering here, whereas DestroySpellSpellEffectDefinition randomizes before
            // filtering.
            IGridEntrySelector gridSelector = 
                new MaximalAmountGridEntrySelectorDecorator(
                    new RandomizedGridEntrySelectorDectorator(
                        new FilteredGridEntrySelectorDecorator(
                            new ManaGridEntrySelector(), filter)), amount);

            
            // The asset menu label says remove mana, but the effect returned is the same
            // DestroyGridEntriesSpellEffect used by the other destroy definitions.
            return new SpellEffectSequence(
                new DestroyGridEntriesSpellEffect(gridSelector, manaType, EDestructionSources.Effect));
        }
    }
}
