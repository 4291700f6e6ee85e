/*
 * Asset that hands its spells array and spawn source to a new SpawnSpellSpellEffect on each call.
 * The effect is returned directly, without a SpellEffectSequence.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnRandomSpell", menuName = "SuperSpellSaga/Spells/Effects/Spawn random spell", order = 1)]
    public class SpawnRandomSpellSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Array form of SpawnSpellSpellEffect's input; SpawnSpellSpellEffectDefinition passes a
        /// single SpellDefinition to the same type.
        /// </summary>
        [SerializeField]
        private SpellDefinition[] spells;

        /// <summary>
        /// New assets start at ESpawnSources.Effect.
        /// </summary>
        [SerializeField]
        private ESpawnSources source = ESpawnSources.Effect;

        public override ISpellEffect GetEffect()
        {
            return new SpawnSpellSpellEffect(spells, source);
        }
    }
}
