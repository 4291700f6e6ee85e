/*
 * Keeps one component pool of entry visualizers for each attachment type (spell, mana and token),
 * keyed by the attachment's runtime type. Awake builds the lookup, so FillPools, Get and Pool rely
 * on Awake having run first. Get picks a pool from the entry's attachment type and resets the
 * instance's scale. Pool returns a visualizer to the pool that matches its current entry's
 * attachment.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using UnityEngine;
using UnityUtilities.Pooling;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    public class GridEntryVisualizerPool :
        MonoBehaviour
    {
        [SerializeField]
        private AGridEntryVisualizer spellEntryPrefab;

        [SerializeField]
        private AGridEntryVisualizer manaEntryPrefab;

        [SerializeField]
        private AGridEntryVisualizer tokenEntryPrefab;

        private Dictionary<Type, ComponentPool<AGridEntryVisualizer>> poolLookUp;

        private void Awake()
        {
            poolLookUp = new Dictionary<Type, ComponentPool<AGridEntryVisualizer>>();
            RegisterPrefab<SpellEntryAttachment>(spellEntryPrefab);
            RegisterPrefab<ManaEntryAttachment>(manaEntryPrefab);
            RegisterPrefab<TokenEntryAttachment>(tokenEntryPrefab);
        }

        public void FillPools(int instanceAmount)
        {
            foreach (var pool in poolLookUp.Values)
            {
                pool.FillPool(instanceAmount);
            }
        }

        public AGridEntryVisualizer Get(IGridEntry entry)
        {
            // The match uses GetType exactly, so a subclass of a registered attachment type finds
            // no pool.
            if (poolLookUp.TryGetValue(entry.Attachment.GetType(), out ComponentPool<AGridEntryVisualizer> suitablePool))
            {
                var visualizer = suitablePool.Get();
                visualizer.transform.localScale = Vector3.one;
                return visualizer;
            }

            // Unregistered attachment types produce null, which callers must handle.
            return null;
        }

        public void Pool(AGridEntryVisualizer visualizer)
        {
            if (visualizer != null)
            {
                // Resets the animator before pooling, so the next Get does not resume an old
                // animation state.
                visualizer.Animator.Reset();
                // The pool is chosen through the visualizer's GridEntry, so the visualizer must
                // still reference its entry at this point. If no pool matches, the visualizer is
                // not returned to any pool.
                if (poolLookUp.TryGetValue(visualizer.GridEntry.Attachment.GetType(), out ComponentPool<AGridEntryVisualizer> suitablePool))
                {
                    suitablePool.Pool(visualizer);
                }
            }
        }

        private void RegisterPrefab<T>(AGridEntryVisualizer prefab)
            where T : class, IGridEntryAttachment
        {
            var pool = new ComponentPool<AGridEntryVisualizer>(transform, prefab, 25);
            // This uses indexer assignment, so registering the same type twice replaces the
            // earlier pool.
            poolLookUp[typeof(T)] = pool;
        }
    }
}
