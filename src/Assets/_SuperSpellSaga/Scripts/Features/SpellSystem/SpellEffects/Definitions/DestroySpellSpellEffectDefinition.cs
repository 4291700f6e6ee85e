/*
 * Builds a destroy effect over entries from a SpellGridEntrySelector. The selector output is
 * randomized, passed through a composite of a mana-type filter and a meta filter, and then handed
 * to a MaximalAmountGridEntrySelectorDecorator with amount. The effect is returned in a
 * single-item SpellEffectSequence with a configurable destruction source.
 */
using Collections.Filtering.impl;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroySpells", menuName = "SuperSpellSaga/Spells/Effects/Destroy spells", order = 1)]
    public class DestroySpellSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt amount;
        
        [SerializeField]
        [Tooltip("If null all mana types are used!")]
        private ManaDefinition[] targetManaTypes;
        
        [SerializeField]
        [Tooltip("If null no filtering by meta is happening!")]
        private List<EEffectMetaInformation> meta;

        [SerializeField]
        private ManaDefinition manaType;
        
        [SerializeField]
        private EDestructionSources source = EDestructionSources.Effect;
        
        /// <summary>
        /// Destroys up to amount random spell cards that pass both the mana type filter and the
        /// meta filter.
        /// </summary>
        public override ISpellEffect GetEffect()
        {
            CompositeFilter<IGridEntry> filter = new CompositeFilter<IGridEntry>();
            filter.Add(new ManaTypeGridEntryFilter(targetManaTypes));
            
            // An entry must satisfy both added filters to be selected; both filters are added even
            // when their inputs are null.
            filter.Add(new MetaInformationGridEntryFilter(meta));
            
            // Inside out: spell source, randomizer, filter, then amount. This is the reverse of
            // the randomize and filter order in DestroyManaSpellEffectDefinition.
            IGridEntrySelector gridSelector = new MaximalAmountGridEntrySelectorDecorator(new FilteredGridEntrySelectorDecorator(new RandomizedGridEntrySelectorDectorator(new SpellGridEntrySelector()), filter), amount);
            
            return new SpellEffectSequence(new DestroyGridEntriesSpellEffect(gridSelector,  manaType, source));
        }
    }
}
