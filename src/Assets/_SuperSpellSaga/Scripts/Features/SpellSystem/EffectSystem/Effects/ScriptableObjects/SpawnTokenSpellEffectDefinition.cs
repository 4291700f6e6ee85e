/*
 * Asset that produces a token-spawn effect. GetEffect wraps one SpawnTokenSpellEffect, built from
 * the serialized token definition and spawn source, in a SpellEffectSequence. A new effect graph
 * is created on every call.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnToken", menuName = "SuperSpellSaga/Spells/Effects/Spawn token", order = 1)]
    public class SpawnTokenSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private TokenDefinition tokenToSpawn;
        [SerializeField]
        private ESpawnSources source = ESpawnSources.Effect;

        public override ISpellEffect GetEffect()
        {
            return new SpellEffectSequence(new SpawnTokenSpellEffect(source, tokenToSpawn));
        }
    }
}
