/*
 * Defines an editor-created asset whose GetEffect returns a destroy effect over a
 * RandomColumnGridEntrySelector. The effect is credited to manaType with the Effect destruction
 * source. The asset adds no filter or count of its own, so the column selector alone decides which
 * entries go.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyGridColumn", menuName = "SuperSpellSaga/Spells/Effects/Destroy grid column", order = 1)]
    public class DestroyGridColumnSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition manaType;
        
        public override ISpellEffect GetEffect()
        {
            // A fresh selector and a fresh effect are built on every call, so effects made from
            // the same asset never share a selector instance.
            IGridEntrySelector gridEntriesSelector = new RandomColumnGridEntrySelector();
                
            return new DestroyGridEntriesSpellEffect(gridEntriesSelector, manaType, EDestructionSources.Effect);
        }
    }
}
