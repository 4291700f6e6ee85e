/*
 * Deals damage equal to the damage last applied to the caster, as recorded by the match damage
 * model, or 0 if nothing is recorded.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpecialDamageRevengeEffect : DamageSpellEffect
    {
        protected override ObscuredInt CalculateDamage(SpellCastVO castVo, SpellCastTargetVO targetVo)
        {
            DamageResultVO result = GlobalContext.GetModel<IMatchDamageModel>().GetLatestDamageResult(castVo.Caster);
            // Example: if the caster last took 7 applied damage, every target takes 7.
            return result != null ? result.AppliedDamage : (ObscuredInt)0;
        }
    }
}
