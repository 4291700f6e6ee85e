/*
 * Applies damage to every target of a cast through one DamageEffectComponent, then finishes
 * synchronously with the default success result. Subclasses change the amount per target through
 * CalculateDamage and whether hits fire on-hit behaviour through DoTriggerOnHit. Execute is
 * sealed, so the loop itself can't be replaced.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl
{
    public class DamageSpellEffect : ASpellEffect
    {
        public DamageSpellEffect() { }

        public sealed override void Execute(SpellCastVO castVo)
        {
            DamageEffectComponent damageComponent = new DamageEffectComponent();
            foreach (var target in castVo.Targets)
            {
                damageComponent.Execute(target.Player, CalculateDamage(castVo, target), castVo, DoTriggerOnHit());
            }
            FinishExecution();
        }

        protected virtual bool DoTriggerOnHit()
        {
            return true;
        }

        public override ISpellEffect Clone()
        {
            return new DamageSpellEffect();
        }
        protected virtual ObscuredInt CalculateDamage(SpellCastVO castVo, SpellCastTargetVO targetVo)
        {
            // By default the damage equals the target's Power, so a target with Power 12 takes 12.
            return targetVo.Power;
        }
    }
}
