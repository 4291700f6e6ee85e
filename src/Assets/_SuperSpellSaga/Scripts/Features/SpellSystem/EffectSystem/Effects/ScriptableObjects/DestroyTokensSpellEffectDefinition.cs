/*
 * Builds a destroy effect over entries from a TokenGridEntrySelector, filtered by an optional
 * target mana type and by meta information. The filtered entries are then handed to a
 * MaximalAmountGridEntrySelectorDecorator with amount. The destroy effect is returned inside a
 * single-item SpellEffectSequence, credited to manaType with the Effect source.
 */
using Collections.Filtering.impl;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyTokens", menuName = "SuperSpellSaga/Spells/Effects/Destroy tokens", order = 1)]
    public class DestroyTokensSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt amount;

        [SerializeField]
        [FormerlySerializedAs("destroyerManaType")]
        private ManaDefinition manaType;

        [SerializeField]
        [FormerlySerializedAs("manaType")]
        [Tooltip("If null all mana types are used!")]
        private ManaDefinition targetManaType;

        [SerializeField]
        private List<EEffectMetaInformation> metaFilter;

        public override ISpellEffect GetEffect()
        {
            CompositeFilter<IGridEntry> filter = new CompositeFilter<IGridEntry>();

            // Leaving targetManaType unset skips the mana filter entirely, so only the meta filter
            // narrows the tokens.
            if (targetManaType != null)
            {
                filter.Add(new ManaTypeGridEntryFilter(targetManaType));
            }

            // The meta filter is added every time, even when metaFilter is null or empty;
            // MetaInformationGridEntryFilter decides how that case behaves.
            filter.Add(new MetaInformationGridEntryFilter(metaFilter));
            
            IGridEntrySelector gridEntriesSelector = 
                new MaximalAmountGridEntrySelectorDecorator(
                        new FilteredGridEntrySelectorDecorator(new TokenGridEntrySelector(), filter), amount);

            return new SpellEffectSequence(
                new DestroyGridEntriesSpellEffect(gridEntriesSelector,  manaType, EDestructionSources.Effect));
        }
    }
}
