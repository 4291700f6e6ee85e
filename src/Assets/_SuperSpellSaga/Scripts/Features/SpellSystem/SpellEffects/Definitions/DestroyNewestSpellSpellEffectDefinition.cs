/*
 * Builds a destroy effect over entries from a SpellGridEntrySelector. These are wrapped in a
 * CreateOrderGridEntrySelectorDecorator and then handed to a
 * MaximalAmountGridEntrySelectorDecorator with count. The effect is credited to manaType with a
 * configurable destruction source.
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
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyNewestSpell", menuName = "SuperSpellSaga/Spells/Effects/Destroy newest spell", order = 1)]
    public class DestroyNewestSpellSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition manaType;

        /// <summary>
        /// Handed to the outermost decorator, so it applies after the create-order decorator has
        /// run. Unlike the other definitions, this field is named count rather than amount.
        /// </summary>
        [SerializeField]
        private ObscuredInt count;
        
        [SerializeField]
        private EDestructionSources source = EDestructionSources.Effect;
        
        public override ISpellEffect GetEffect()
        {
            // No filter is applied, so every entry the spell selector yields is a candidate
            // regardless of mana type.
            IGridEntrySelector entrySelector = new MaximalAmountGridEntrySelectorDecorator(new CreateOrderGridEntrySelectorDecorator(new SpellGridEntrySelector()), count);
            
            return new DestroyGridEntriesSpellEffect(entrySelector, manaType, source);
        }
    }
}
