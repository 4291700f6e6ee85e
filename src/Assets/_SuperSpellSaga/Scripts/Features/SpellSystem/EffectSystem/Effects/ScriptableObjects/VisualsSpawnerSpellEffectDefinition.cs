/*
 * Smallest visuals definition. GetEffect returns a bare VisualsSpawnerSpellEffect, not wrapped in
 * a sequence, that holds what the serialized visualizer's Clone() returns. Each call clones again,
 * so effects made from one asset each get their own Clone result.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_VisualsSpawner", menuName = "SuperSpellSaga/Spells/Effects/Spawn visuals", order = 1)]
    public class VisualsSpawnerSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private PrefabVisualizer visualizer;

        public override ISpellEffect GetEffect()
        {
            return new VisualsSpawnerSpellEffect(visualizer.Clone());
        }
    }
}
