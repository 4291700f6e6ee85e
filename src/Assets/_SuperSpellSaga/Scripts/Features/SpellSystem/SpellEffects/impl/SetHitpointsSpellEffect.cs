/*
 * Moves each target's hitpoints to a set percentage of their maximum, healing the shortfall with
 * HealEffectComponent or damaging the excess with DamageEffectComponent. The base Execute runs
 * after all targets are handled.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SetHitpointsSpellEffect : ASpellEffect
    {
        private readonly ObscuredInt hitpointPercentage;

        public SetHitpointsSpellEffect(ObscuredInt hitpointsPercentage)
        {
            hitpointPercentage = hitpointsPercentage;
        }

        #region implemented abstract members of ASpellEffect

        public override void Execute(SpellCastVO castVo)
        {
            foreach (var target in castVo.Targets)
            {
                // Multiplying before dividing keeps the percentage precise: max 200 at 50 gives
                // 10000 / 100 = 100.
                var targetHitpoints = target.Player.MaxHitpoints * hitpointPercentage / 100;
                // With 130 current hitpoints against a goal of 100 this is -30, so 30 damage is
                // dealt; at exactly 100 nothing happens.
                var neededHitpoints = targetHitpoints - target.Player.Hitpoints;
                if (neededHitpoints > 0)
                {
                    new HealEffectComponent().Execute(target.Player, neededHitpoints, castVo);
                }
                else if (neededHitpoints < 0)
                {
                    // The shortfall is negative here, so it is negated into a positive damage
                    // amount.
                    new DamageEffectComponent().Execute(target.Player, -neededHitpoints, castVo, true);
                }
            }
            base.Execute(castVo);
        }

        #endregion

        #region ISpellEffect implementation

        public override ISpellEffect Clone()
        {
            return null;
        }

        #endregion
    }
}
