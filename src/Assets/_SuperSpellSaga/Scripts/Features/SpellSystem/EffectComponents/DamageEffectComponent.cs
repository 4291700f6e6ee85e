/*
 * Applies one hit of spell damage to a player and then fires the matching spell trigger. The
 * request names the caster as dealer and the cast's spell as source, and the match damage service
 * applies it. The applied damage the service reports decides between an OnHit and an OnBlocked
 * trigger, fired on a cloned cast that has this target added.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents
{
    public class DamageEffectComponent
    {
        public DamageEffectComponent()
        {
        }

        public void Execute(SuperSpellPlayer target, ObscuredInt damage, SpellCastVO castVo, bool doTriggerOnHit = true)
        {
            DealDamageVO dealDamageVo = DealDamageVO.Create(
                castVo.Caster, target, damage, new SpellDamageSource(castVo.Spell));

            DamageResultVO damageResultVo = GlobalContext.GetService<MatchDamageService>().DealDamage(dealDamageVo);

            // Triggers receive a clone with this target appended, not the caller's cast object.
            SpellCastVO targetedCastVo = castVo.Clone(false);
            targetedCastVo.Targets.Add(new SpellCastTargetVO(targetedCastVo, target));

            // Fire OnHit if damage was really dealt
            if (damageResultVo.AppliedDamage > 0)
            {
                if (doTriggerOnHit)
                {
                    targetedCastVo.SpellEntity.FireTrigger(ESpellEffectTriggers.OnHit, targetedCastVo);
                }
            }
            else
            {
                // Zero applied damage always fires OnBlocked, even when doTriggerOnHit is false;
                // that flag only suppresses OnHit.
                targetedCastVo.SpellEntity.FireTrigger(ESpellEffectTriggers.OnBlocked, targetedCastVo);
            }
        }
    }
}
