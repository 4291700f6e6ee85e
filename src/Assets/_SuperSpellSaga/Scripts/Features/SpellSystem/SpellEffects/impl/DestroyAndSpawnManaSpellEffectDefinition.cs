/*
 * Builds a two-stage effect. The first stage plays destroyAudio and destroys mana entries chosen
 * from a ManaGridEntrySelector, filtered by destroyManaTypes, randomized, and handed to a
 * MaximalAmountGridEntrySelectorDecorator with destroyCount. The destroy effect sits inside
 * OnSpellEffectSuccessfullSpellEffect, which is given GetFollowupEffect as a factory taking an
 * effect result. That factory reads the coordinates of the destroyed entries and builds the second
 * stage: spawnAudio followed by a SpawnManaCardSpellEffect given those coordinates,
 * spawnManaTypes, spawnCount and spawnSource.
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
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using ObscuredFloat = CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyAndSpawnMana", menuName = "SuperSpellSaga/Spells/Effects/Destroy and spawn mana", order = 1)]
    public class DestroyAndSpawnManaSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt destroyCount = 1;

        [SerializeField]
        private ManaDefinition manaType;

        /// <summary>
        /// This array filters which entries may be destroyed, while spawnManaTypes below is passed
        /// only to the spawn effect; the two are never compared.
        /// </summary>
        [SerializeField]
        private ManaDefinition[] destroyManaTypes;

        [SerializeField]
        private ManaDefinition[] spawnManaTypes;

        [SerializeField]
        private ObscuredInt spawnCount = 1;

        [SerializeField]
        private ESpawnSources spawnSource;

        [SerializeField]
        private EDestructionSources destructionSource;

        [SerializeField] protected SpellAudioDefinition destroyAudio;

        [SerializeField] protected SpellAudioDefinition spawnAudio;
        /// <summary>
        /// Each call builds a new filter, selector and sequence, so the follow-up factory is a
        /// bound method on this asset and reads its fields when it runs.
        /// </summary>
        public override ISpellEffect GetEffect()
        {
            CompositeFilter<IGridEntry> destroyFilter = new CompositeFilter<IGridEntry>();
            destroyFilter.Add(new ManaTypeGridEntryFilter(destroyManaTypes));

            IGridEntrySelector destroySelector = new MaximalAmountGridEntrySelectorDecorator(new RandomizedGridEntrySelectorDectorator(new FilteredGridEntrySelectorDecorator(new ManaGridEntrySelector(), destroyFilter)), destroyCount);

            // Order within the sequence: the destroy audio effect comes first, then the wrapped
            // destroy.
            return new SpellEffectSequence(
                new AudioSpellEffect(destroyAudio),
                new OnSpellEffectSuccessfullSpellEffect(
                    new DestroyGridEntriesSpellEffect(
                        destroySelector,
                         manaType, destructionSource
                    ),
                    GetFollowupEffect
                )
            );
        }

        /// <summary>
        /// Builds the spawn stage from the destroy stage's result. For example, two entries
        /// destroyed at two coordinates yield a list of those two coordinates.
        /// </summary>
        private ISpellEffect GetFollowupEffect(ISpellEffectResult result)
        {
            List<GridCoordinateVO> coordinates = new List<GridCoordinateVO>();
            
            DestroyGridEntriesSpellEffect.DestroyEntriesSpellEffectResult destroyResult = result as DestroyGridEntriesSpellEffect.DestroyEntriesSpellEffectResult;

            // A result of any other type leaves the list empty, and the spawn effect is still
            // built with it. The WasSuccessfull flag is not read here.
            if (destroyResult != null)
            {
                foreach (var entry in destroyResult.DestroyeGridEntries)
                {
                    coordinates.Add(entry.Coordinate);
                }
            }
            
            // The spawn audio effect precedes the spawn effect in this sequence.
            return new SpellEffectSequence(
                new AudioSpellEffect(spawnAudio),
                new SpawnManaCardSpellEffect(spawnManaTypes, spawnCount, spawnSource, coordinates));
        }
    }
}
