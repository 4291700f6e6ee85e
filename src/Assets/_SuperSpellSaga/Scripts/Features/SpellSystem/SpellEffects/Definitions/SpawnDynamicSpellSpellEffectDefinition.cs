/*
 * Asset that forwards two enum settings, a spawn source and a spell cast parameter, to a new
 * SpawnDynamicSpellSpellEffect on each GetEffect call.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnDynamic", menuName = "SuperSpellSaga/Spells/Effects/Spawn dynamic spell", order = 1)]
    public class SpawnDynamicSpellSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Neither enum field has an initializer, so a new asset starts with each enum's zero value
        /// until it is set in the inspector.
        /// </summary>
        [SerializeField]
        private ESpawnSources source;

        [SerializeField]
        private ESpellCastParameters parameter;

        public override ISpellEffect GetEffect()
        {
            return new SpawnDynamicSpellSpellEffect(source, parameter);
        }
    }
}
