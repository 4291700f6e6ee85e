/*
 * Damage modifier that subtracts a flat shield value from incoming damage, clamped at zero, and
 * announces each reduction it makes through a global signal. An optional filter limits which
 * requests it touches; with no filter it applies to all of them.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Collections.Filtering.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Modifiers.impl
{
    public class ShieldModifier : IDamageModifier
    {
        public IFilter<DealDamageVO> Filter;
        public readonly SuperSpellPlayer Owner;

        private readonly ObscuredInt shieldPower;

        public ShieldModifier(SuperSpellPlayer owner, ObscuredInt shieldPower)
        {
            this.Owner = owner;
            this.shieldPower = shieldPower;
        }

        public void ModifyDamage(DealDamageVO damageVo)
        {
            if (Filter == null || Filter.Accepts(damageVo))
            {
                ObscuredInt originalDamage = damageVo.Damage;
                // Example: damage 7 against shield 3 becomes 4; damage 2 against shield 3 becomes
                // 0, not -1.
                damageVo.Damage = Mathf.Max(0, damageVo.Damage - shieldPower);

                // Counts as a full block only when nothing is left; the signal still fires for
                // partial reductions and carries the pre-shield damage.
                ObscuredBool wasSpellblocked = damageVo.Damage == 0;
                GlobalContext.GetSignal<SpellBlockedSignal>().Dispatch(
                    new DamageBlockVO(damageVo, originalDamage, wasSpellblocked));
            }
        }
    }
}
