/*
 * Builds a plain hit: a sequence that spawns a fresh clone of the damage visualizer, plays the hit
 * sound and then applies a DamageSpellEffect. Every call returns new effect objects with their own
 * visualizer clone.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_Damage", menuName = "SuperSpellSaga/Spells/Effects/Damage", order = 1)]
    public class DamageSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private PrefabVisualizer damageVisualizer;
        [SerializeField]
        private SpellAudioDefinition hitAudio;

        public override ISpellEffect GetEffect()
        {
            SpellEffectSequence current = new SpellEffectSequence(
                new VisualsSpawnerSpellEffect(this.damageVisualizer.Clone()),
                new AudioSpellEffect(this.hitAudio),
                new DamageSpellEffect());

            return current;
        }
    }
}
