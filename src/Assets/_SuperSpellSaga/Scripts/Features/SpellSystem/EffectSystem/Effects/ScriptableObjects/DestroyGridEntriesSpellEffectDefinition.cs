/*
 * Builds a destroy effect whose targets start from a RandomGridEntrySelector, pass through a
 * mana-type filter, and are then handed to a MaximalAmountGridEntrySelectorDecorator along with
 * amount. When chargeAmount is positive, the destroy effect is wrapped so that
 * CreateChargeSpellEffect receives its result. That result then decides how much spell bar charge
 * to grant and which destroyed entries go with it.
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
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyGridEntries", menuName = "SuperSpellSaga/Spells/Effects/Destroy grid entries", order = 1)]
    public class DestroyGridEntriesSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt amount;
        
        [SerializeField]
        private ManaDefinition manaType;

        [SerializeField]
        [Tooltip("If null all mana types are used!")]
        private ManaDefinition[] targetManaTypes;

        [SerializeField]
        private ObscuredInt chargeAmount;
        
        public override ISpellEffect GetEffect()
        {
            CompositeFilter<IGridEntry> filter = new CompositeFilter<IGridEntry>();
            // targetManaTypes is passed on unchecked, even when it is null or empty, so
            // ManaTypeGridEntryFilter decides what those cases mean.
            filter.Add(new ManaTypeGridEntryFilter(targetManaTypes));

            // From the inside out: random source, then the filter, then amount, so amount applies
            // to entries that already passed the mana filter.
            IGridEntrySelector gridSelector = new MaximalAmountGridEntrySelectorDecorator(new FilteredGridEntrySelectorDecorator(new RandomGridEntrySelector(), filter), amount);

            ISpellEffect destroyGridEntriesEffect =
                new DestroyGridEntriesSpellEffect(gridSelector, manaType, EDestructionSources.Effect);

            // With chargeAmount 0 or negative, the plain destroy effect is returned and no charge
            // effect is ever built.
            return chargeAmount > 0 ?
                new OnSpellEffectSuccessfullSpellEffect(destroyGridEntriesEffect, CreateChargeSpellEffect) : destroyGridEntriesEffect;
        }

        private ISpellEffect CreateChargeSpellEffect(ISpellEffectResult spellEffectResult)
        {
            // This local hides the amount field, so the destroy count configured on the asset
            // plays no part in the charge.
            ObscuredInt amount = 0;
            
            List<DestroyedGridEntryVo> destroys = new List<DestroyedGridEntryVo>();

            DestroyGridEntriesSpellEffect.DestroyEntriesSpellEffectResult result =
                spellEffectResult as DestroyGridEntriesSpellEffect.DestroyEntriesSpellEffectResult;
            // If the result is not a DestroyEntriesSpellEffectResult, or it reports failure, the
            // charge effect is still built, with 0 and an empty list.
            if (result != null &&  spellEffectResult.WasSuccessfull)
            {
                 // Charge scales with the number destroyed; for example, 3 destroyed entries with
                 // chargeAmount 5 give 15.
                 amount = result.DestroyeGridEntries.Count * chargeAmount;
                destroys.AddRange(result.DestroyeGridEntries);
            }
            return new ChargeSpellBarSpellEffect(amount, destroys);
        }
    }
}
