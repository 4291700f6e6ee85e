/*
 * Stops and forgets every visual instance recorded by the given PrefabVisualizer, then finishes at
 * once. Only instances spawned through that same visualizer object are affected.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class VisualsDespawnerSpellEffect : ASpellEffect
    {
        protected readonly PrefabVisualizer visualizer;

        public VisualsDespawnerSpellEffect(PrefabVisualizer visualizer)
        {
            this.visualizer = visualizer;
        }

        public override void Execute(SpellCastVO castVo)
        {
            // A null visualizer only finishes.
            if (visualizer != null)
            {
                visualizer.DisposeInstances();
            }

            FinishExecution();
        }


        public override ISpellEffect Clone()
        {
            // The clone shares the visualizer reference, so it still stops the instances held by
            // that object.
            return new VisualsDespawnerSpellEffect(visualizer);
        }
    }
}
