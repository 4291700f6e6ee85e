/*
 * Spawns a spell card onto each target, using a spell definition taken from one cast parameter.
 * Only BLOCKED is handled: its value is read as a DamageBlockVO whose damage source is a
 * SpellDamageSource, and that source's SpellDefinition is used together with the cast's spell
 * level. For any other parameter the definition stays null, nothing is spawned, and the base
 * Execute still runs. The spawn component is a field shared by every Execute of this instance.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpawnDynamicSpellSpellEffect : ASpellEffect
    {
        private readonly ESpawnSources source;
        private readonly ESpellCastParameters parameter;
        private readonly SpawnGridEntryComponent spawnComponent = new SpawnGridEntryComponent();

        public SpawnDynamicSpellSpellEffect(ESpawnSources source, ESpellCastParameters parameter)
        {
            this.source = source;
            this.parameter = parameter;
        }

        #region implemented abstract members of ASpellEffect

        public override void Execute(SpellCastVO castVo)
        {
            // Caster and Spawner are reset on every call because the component instance is reused
            // across executions.
            spawnComponent.Caster = castVo.Caster;
            spawnComponent.Spawner = castVo.EffectProxy;
            var parameterValue = castVo.GetSpellCastParameter(parameter);
            SpellDefinition spellDefinition = null;
            switch (parameter)
            {
                case ESpellCastParameters.BLOCKED:
                    // A value of another type makes these casts throw InvalidCastException.
                    DamageBlockVO damageBlockVo = (DamageBlockVO)parameterValue;
                    var spellDamageSource = ((SpellDamageSource)damageBlockVo.DamageVo.Source);
                    spellDefinition = spellDamageSource.SpellDefinition;
                    break;
            }
            foreach (var target in castVo.Targets)
            {
                if (spellDefinition != null)
                {
                    // Each target gets its own new card, built from the blocked spell's definition
                    // at this cast's spell level.
                    ISpellCard simpleSpellCard = new SimpleSpellCard(castVo.SpellLevel, spellDefinition);
                    spawnComponent.Execute(castVo.EffectProxy, target.Player, source, new SpellEntryAttachment(simpleSpellCard));
                }
            }
            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            // The copy gets its own spawn component from the field initializer.
            return new SpawnDynamicSpellSpellEffect(source, parameter);
        }

        #endregion
    }
}
