/*
 * Works out per-target damage for a damage spell effect by scaling the target's power by a fixed
 * factor, rounding to an integer and raising the result to at least 1. DamageSpellEffect decides
 * when CalculateDamage runs, and Clone builds a new instance with the same factor.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl
{
    public class FactorDamageSpellEffect : DamageSpellEffect
    {
        public FactorDamageSpellEffect(float factor)
        {
            this.factor = factor;
        }

        #region implemented abstract members of DamageSpellEffect

        protected override ObscuredInt CalculateDamage(SpellCastVO castVo, SpellCastTargetVO targetVo)
        {
            // Mathf.RoundToInt rounds halves to even, so power 10 with factor 0.25 gives 2.5,
            // which becomes 2. Factor 0.01 gives 0.1, which rounds to 0 and is then raised to 1 by
            // Mathf.Max.
            return Mathf.Max(1, Mathf.RoundToInt(targetVo.Power * factor));
        }

        #endregion

        private readonly float factor;

        #region ISpellEffect implementation

        public override ISpellEffect Clone()
        {
            return new FactorDamageSpellEffect(factor);
        }

        #endregion
    }
}
