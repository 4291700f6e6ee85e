/*
 * Spawns one spell entry on each target's grid. The spell is drawn from a fixed list by the target
 * player's randomizer and wrapped in a new card at the cast's level. The method then hands over to
 * the base Execute.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpawnSpellSpellEffect : ASpellEffect
    {
        private readonly SpellDefinition[] spells;
        private readonly ESpawnSources source;
        private readonly SpawnGridEntryComponent spawnComponent = new SpawnGridEntryComponent();

        public SpawnSpellSpellEffect(SpellDefinition[] spells, ESpawnSources source)
        {
            this.spells = spells;
            this.source = source;
        }

        public SpawnSpellSpellEffect(SpellDefinition spell, ESpawnSources source)
        {
            // Wraps the single spell in a one-element array so that Execute keeps one path for
            // both constructors.
            spells = new[] {spell};
            this.source = source;
        }

        public override void Execute(SpellCastVO castVo)
        {
            // Caster and spawner are set on the shared component before the loop, so every spawn
            // in this cast uses them.
            spawnComponent.Caster = castVo.Caster;
            spawnComponent.Spawner = castVo.EffectProxy;
            foreach (var target in castVo.Targets)
            {
                IMatchRandomizeModel randomizeModel = GlobalContext.GetModel<IMatchRandomizeModel>();
                // Each target gets its own draw, so two targets can receive different spells from
                // the list.
                SpellDefinition spellDefinition = spells[randomizeModel.GetRandomizer(target.Player).Range(0, spells.Length)];
                ISpellCard card = new SimpleSpellCard(castVo.SpellLevel, spellDefinition);
                // The attachment carries the card, so the spawned grid entry holds that spell.
                spawnComponent.Execute(castVo.EffectProxy, target.Player, source, new SpellEntryAttachment(card), null);
            }

            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            // The clone shares the same spell array.
            return new SpawnSpellSpellEffect(spells, source);
        }
    }
}
