/*
 * Asset that spawns one configured spell. GetEffect wraps a SpawnSpellSpellEffect, built with the
 * single-spell constructor and the serialized source, in a new SpellEffectSequence.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnSpell", menuName = "SuperSpellSaga/Spells/Effects/Spawn spell", order = 1)]
    public class SpawnSpellSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// A single SpellDefinition. SpawnRandomSpellSpellEffectDefinition and
        /// ReplaceSpellSpellEffectDefinition pass an array to the same effect type instead.
        /// </summary>
        [SerializeField]
        private SpellDefinition spell;

        /// <summary>
        /// New assets start at ESpawnSources.Effect.
        /// </summary>
        [SerializeField]
        private ESpawnSources source = ESpawnSources.Effect;
        
        public override ISpellEffect GetEffect()
        {
            return new SpellEffectSequence(new SpawnSpellSpellEffect(spell, source));
        }
    }
}
