/*
 * Builds an effect that resets token timers on randomly selected grid entries. Candidates must
 * pass a CompositeFilter holding a mana-type filter and a meta-information filter, and the
 * filtered random selector is then limited to count. All of these objects are rebuilt on each
 * GetEffect call.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Collections.Filtering.api;
using Collections.Filtering.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_ResetTokenTimer", menuName = "SuperSpellSaga/Spells/Effects/Reset token timer", order = 1)]
    public class ResetTokenTimerSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition manaType;

        /// <summary>
        /// The serialized list is handed as is to MetaInformationGridEntryFilter.
        /// </summary>
        [SerializeField]
        private List<EEffectMetaInformation> metaInformation;

        /// <summary>
        /// Starts at 1 for new assets, so by default the limit is one entry.
        /// </summary>
        [SerializeField]
        private ObscuredInt count = 1;

        public override ISpellEffect GetEffect()
        {
            // Both filters go into one composite, which the selector decorator receives as a
            // single filter. How they are combined is left to CompositeFilter.
            CompositeFilter<IGridEntry> gridEntryFilter = new CompositeFilter<IGridEntry>();
            gridEntryFilter.Add(new ManaTypeGridEntryFilter(manaType));
            gridEntryFilter.Add(new MetaInformationGridEntryFilter(metaInformation));

            IGridEntrySelector entrySelector = new FilteredGridEntrySelectorDecorator(new RandomGridEntrySelector(), gridEntryFilter);
            // The limit is applied after filtering, so count covers only entries that passed both
            // filters.
            entrySelector = new MaximalAmountGridEntrySelectorDecorator(entrySelector, count);

            return new ResetTokenTimerSpellEffect(entrySelector);
        }
    }
}
