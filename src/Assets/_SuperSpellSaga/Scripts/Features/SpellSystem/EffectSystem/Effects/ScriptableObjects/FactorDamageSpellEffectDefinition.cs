/*
 * Editor-created asset that, on each GetEffect call, builds a new two-step SpellEffectSequence:
 * spawning visuals, then applying damage scaled by the serialized factor. Only the two serialized
 * fields carry over between calls.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_FactorDamage", menuName = "SuperSpellSaga/Spells/Effects/Factor damage", order = 1)]
    public class FactorDamageSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private PrefabVisualizer damageVisualizer;
        [SerializeField]
        private ObscuredFloat damageFactor;

        public override ISpellEffect GetEffect()
        {
            // The visuals effect is listed before the damage effect. The visualizer goes in
            // through Clone(), so the sequence holds what Clone returns rather than the asset's
            // serialized field.
            SpellEffectSequence effectSequence = new SpellEffectSequence(new VisualsSpawnerSpellEffect(damageVisualizer.Clone()),
                new FactorDamageSpellEffect(damageFactor));

            return effectSequence;
        }
    }
}
