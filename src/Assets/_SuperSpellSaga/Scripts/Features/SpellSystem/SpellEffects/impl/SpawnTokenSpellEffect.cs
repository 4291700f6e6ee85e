/*
 * Places a token on each target's grid through a SpawnTokenEffectComponent, passing the cast's
 * spell level, then defers to the base Execute.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpawnTokenSpellEffect : ASpellEffect
    {
        private readonly SpawnTokenEffectComponent spawner;

        public SpawnTokenSpellEffect(ESpawnSources source, TokenDefinition tokenDefinition)
        {
            spawner = new SpawnTokenEffectComponent(source, tokenDefinition);
        }

        public override void Execute(SpellCastVO castVo)
        {
            // Refreshed on every Execute, because one component instance serves every cast of this
            // effect.
            spawner.Caster = castVo.Caster;
            spawner.Spawner = castVo.EffectProxy;
            foreach (var target in castVo.Targets)
            {
                spawner.Execute(target.Player, castVo.SpellLevel);
            }

            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            // Rebuilt from the component's source and definition, so the clone gets its own
            // component instead of sharing caster state.
            return new SpawnTokenSpellEffect(spawner.Source, spawner.TokenDefinition);
        }
    }
}
