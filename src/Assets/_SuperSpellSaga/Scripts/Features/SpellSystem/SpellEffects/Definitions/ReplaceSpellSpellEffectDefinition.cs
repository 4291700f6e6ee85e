/*
 * Builds a two-stage effect. A destroy stage removes spell entries picked by a mana-filtered,
 * count-limited selector. OnSpellEffectSuccessfullSpellEffect then wraps that stage together with
 * CreateReplacementSpellEffect, which spawns from the spells array. The destroy stage is built
 * directly in GetEffect, and the spawn stage is supplied only as a delegate.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_ReplaceSpell", menuName = "SuperSpellSaga/Spells/Effects/Replace Spell", order = 1)]
    public class ReplaceSpellSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Goes to DestroyGridEntriesSpellEffect. Which entries get selected is decided by
        /// destructionManaTypes, a separate setting.
        /// </summary>
        [SerializeField]
        private ManaDefinition manaType;

        [SerializeField]
        private ManaDefinition[] destructionManaTypes;

        [SerializeField]
        private EDestructionSources destructionSource;

        [SerializeField]
        private SpellDefinition[] spells;

        [SerializeField]
        private ObscuredInt count;

        public override ISpellEffect GetEffect()
        {
            // SpellGridEntrySelector is narrowed by ManaTypeGridEntryFilter over
            // destructionManaTypes before any count limit applies.
            FilteredGridEntrySelectorDecorator gridEntrySelector = new FilteredGridEntrySelectorDecorator(new SpellGridEntrySelector(),
                                                                                                         new ManaTypeGridEntryFilter(destructionManaTypes));

            // The limit wraps the filtered selector, so count applies to matching spell entries,
            // not to all of them.
            IGridEntrySelector entrySelector = new MaximalAmountGridEntrySelectorDecorator(gridEntrySelector, count);

            DestroyGridEntriesSpellEffect destructionEffect = new DestroyGridEntriesSpellEffect(entrySelector, manaType, destructionSource);
            // CreateReplacementSpellEffect is passed as a method group, so the wrapper decides
            // whether and when it runs.
            OnSpellEffectSuccessfullSpellEffect replacementSpellEffect = new OnSpellEffectSuccessfullSpellEffect(destructionEffect, CreateReplacementSpellEffect);

            return replacementSpellEffect;
        }

        /// <summary>
        /// Ignores spellEffectResult and always spawns from the spells array with
        /// ESpawnSources.Cast. That source is fixed here and is not taken from destructionSource.
        /// </summary>
        private ISpellEffect CreateReplacementSpellEffect(ISpellEffectResult spellEffectResult)
        {
            return new SpawnSpellSpellEffect(spells, ESpawnSources.Cast);
        }
    }
}
