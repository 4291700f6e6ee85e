/*
 * Resolves a non-damage spell against each target's shields. When the target's strongest shield is
 * at least as strong as the cast, the cast is blocked: OnBlocked fires and SpellBlockedSignal
 * carries a DamageBlockVO. Otherwise a weaker active effect on the target is cancelled, and
 * OnNonDamageHit fires with a copy of the cast that holds only that target. Execute is sealed, so
 * subclasses cannot change this per-target flow.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class NonDamageProjectileSpellEffect : ASpellEffect
    {
        #region implemented abstract members of ASpellEffec

        public sealed override void Execute(SpellCastVO castVo)
        {
            foreach (var target in castVo.Targets)
            {
                var activeShield = GlobalContext.GetModel<ShieldModel>().GetStrongestShield(target.Player);
                // Ties go to the shield: shield power 5 against cast power 5 blocks the cast.
                if (activeShield != null && activeShield.ShieldPower >= castVo.CastPower)
                {
                    castVo.SpellEntity.FireTrigger(ESpellEffectTriggers.OnBlocked, castVo);
                    // The block record describes a would-be hit of the full cast power from a
                    // spell damage source, even though this effect deals no damage.
                    var damageBlockVO = new DamageBlockVO(DealDamageVO.Create(castVo.Caster, target.Player, castVo.CastPower, new SpellDamageSource(castVo.Spell)), castVo.CastPower, true);
                    GlobalContext.GetSignal<SpellBlockedSignal>().Dispatch(damageBlockVO);
                }
                else
                {
                    var activeEffect = GlobalContext.GetModel<IActiveSpellEffectModel>().GetActiveEffect(target.Player);
                    // The comparison is strict: an active effect cast at 5 is cancelled by a cast
                    // of 6 but survives a cast of 5.
                    if (activeEffect != null && castVo.CastPower > activeEffect.SpellData.CastPower)
                    {
                        GlobalContext.GetSignal<CancelActiveSpellEffectSignal>().Dispatch(target.Player);
                    }
                    // Trigger handlers get a copy holding only this target, so each hit is seen
                    // one target at a time.
                    var targetVo = castVo.Clone(false);
                    targetVo.Targets.Add(new SpellCastTargetVO(targetVo, target.Player));
                    targetVo.SpellEntity.FireTrigger(ESpellEffectTriggers.OnNonDamageHit, targetVo);
                }
            }
            // The base Execute runs once, after every target has been handled.
            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            return new NonDamageProjectileSpellEffect();
        }

        #endregion
    }
}
