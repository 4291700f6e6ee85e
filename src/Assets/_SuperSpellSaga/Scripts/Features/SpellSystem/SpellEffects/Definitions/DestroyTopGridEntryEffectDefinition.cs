/*
 * Builds an effect that destroys grid entries picked through a chain of selectors. A random
 * selector is wrapped by a top-to-bottom ordering decorator, which is then wrapped by a
 * maximum-amount decorator set to count. The finished selector, the mana type and the destruction
 * source go into DestroyGridEntriesSpellEffect. The chain is rebuilt on every call.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyTopGridEntry", menuName = "SuperSpellSaga/Spells/Effects/Destroy top entry", order = 1)]
    public class DestroyTopGridEntryEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Handed to DestroyGridEntriesSpellEffect next to the selector. It plays no part in the
        /// selection chain.
        /// </summary>
        [SerializeField]
        private ManaDefinition manaType;

        [SerializeField]
        private ObscuredInt count;

        /// <summary>
        /// New assets start at EDestructionSources.Effect.
        /// </summary>
        [SerializeField]
        private EDestructionSources source = EDestructionSources.Effect;

        public override ISpellEffect GetEffect()
        {
            // RandomGridEntrySelector is innermost, so the ordering decorator acts on that
            // selector's output.
            IGridEntrySelector entrySelector = new TopToBottomOrderGridEntrySelectorDectorator(new RandomGridEntrySelector());
            // The amount limit is applied last, so it wraps the ordered output rather than the raw
            // random one. Swapping the two wrappers changes which stage the count acts on.
            entrySelector = new MaximalAmountGridEntrySelectorDecorator(entrySelector, count);

            return new DestroyGridEntriesSpellEffect(entrySelector, manaType, source);
        }

    }
}
