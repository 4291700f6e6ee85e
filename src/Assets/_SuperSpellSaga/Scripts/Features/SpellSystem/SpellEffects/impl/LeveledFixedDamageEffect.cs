/*
 * A damage spell effect whose damage is a fixed base value scaled by the cast's spell level
 * through SpellDefinition.GetCalculatedPower; the target's own power plays no part. A constructor
 * flag decides what DoTriggerOnHit reports to the base damage flow.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class LeveledFixedDamageEffect : DamageSpellEffect
    {
        private ObscuredInt damage;
        private ObscuredBool doTriggerOnHit;

        public LeveledFixedDamageEffect(ObscuredInt damage, ObscuredBool doTriggerOnHit)
        {
            this.damage = damage;
            this.doTriggerOnHit = doTriggerOnHit;
        }

        #region implemented abstract members of DamageSpellEffect

        protected override bool DoTriggerOnHit()
        {
            // The flag is fixed at construction, so every execution of this instance answers the
            // same way.
            return doTriggerOnHit;
        }

        protected override ObscuredInt CalculateDamage(SpellCastVO castVo, SpellCastTargetVO targetVo)
        {
            // targetVo is not used, so every target of a cast takes the same damage; only the
            // spell level and the base value change it.
            return SpellDefinition.GetCalculatedPower(castVo.SpellLevel, damage);
        }

        #endregion
    }
}
