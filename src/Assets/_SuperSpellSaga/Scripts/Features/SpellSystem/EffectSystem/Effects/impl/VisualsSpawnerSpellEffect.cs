/*
 * Spawns the effect prefabs for a spell cast through a PrefabVisualizer, then reports completion
 * at once without waiting for the visuals to end. A null visualizer only finishes.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl
{
    public class VisualsSpawnerSpellEffect : ASpellEffect
    {
        protected readonly PrefabVisualizer visualizer;

        public VisualsSpawnerSpellEffect(PrefabVisualizer visualizer)
        {
            this.visualizer = visualizer;
        }

        public override void Execute(SpellCastVO castVo)
        {
            if (visualizer != null)
            {
                visualizer.Instantiate(castVo);
            }

            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            // The clone shares the same visualizer object, so instances spawned by any clone are
            // collected in one list.
            return new VisualsSpawnerSpellEffect(visualizer);
        }
    }
}
