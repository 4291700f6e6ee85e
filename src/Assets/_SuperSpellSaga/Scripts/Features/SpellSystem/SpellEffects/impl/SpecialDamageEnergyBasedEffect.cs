/*
 * Damage effect whose amount equals the caster's current Hitpoints for every target, read when the
 * damage is calculated; target data is ignored.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpecialDamageEnergyBasedEffect : DamageSpellEffect
    {
        protected override ObscuredInt CalculateDamage(SpellCastVO castVo, SpellCastTargetVO targetVo)
        {
            return castVo.Caster.Hitpoints;
        }
    }
}
