/*
 * Builds a heal from editor-set assets. Each GetEffect call creates a new sequence of spawned
 * visuals, heal audio and the heal itself. The list is written inline, so its order is the order
 * handed to the sequence.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Collections.Filtering.api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_Heal", menuName = "SuperSpellSaga/Spells/Effects/Heal", order = 1)]
    public class HealSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private PrefabVisualizer healVisualizer;

        /// <summary>
        /// Passed unchanged to AudioSpellEffect. Nothing here checks whether the slot was assigned.
        /// </summary>
        [SerializeField]
        private SpellAudioDefinition healAudio;

        public override ISpellEffect GetEffect()
        {
            // Uses the list constructor because there are three steps. As in the other visual
            // definitions, the visualizer is cloned on every call.
            SpellEffectSequence effectSequence = new SpellEffectSequence(new List<ISpellEffect>()
                {
                    new VisualsSpawnerSpellEffect(healVisualizer.Clone()),
                    new AudioSpellEffect(healAudio),
                    new HealSpellEffect()
                });

            return effectSequence;
        }
    }
}
