/*
 * Timed shield spell effect. On activation it gives each target of the cast a shield and a damage
 * modifier, both sized by that target's power, and starts listening for blocked-spell signals.
 * When a hit on a shielded target is blocked, it records the block on the cast data. A full block
 * then fires the OnBlock trigger and a fresh clone of the blocked effect, while a partial block
 * runs the shield-destroyed effect. Deactivation removes each shield and modifier it added and
 * runs the shield-destroyed effect. Activate reads spellData set by the base Execute, so Execute
 * must come first.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Modifiers.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.Abstract;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Collections.Filtering.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells.SpellEffects.impl
{
    public class ActiveShieldSpellEffect : AActiveSpellEffect
    {
        /// <summary>
        /// Records which shield and which modifier went to which player, so Deactivate removes
        /// exactly the objects that Activate added.
        /// </summary>
        private readonly List<ShieldEntry> activeModifiers;

        public ActiveShieldSpellEffect(ObscuredInt activeDuration) : base(activeDuration)
        {
            this.activeModifiers = new List<ShieldEntry>();
        }

        /// <summary>
        /// Each modifier receives DamageFilter. The two effects are optional and are skipped when
        /// null.
        /// </summary>
        public IFilter<DealDamageVO> DamageFilter { get; set; }
        public ISpellEffect BlockedSpellEffect { get; set; }
        public ISpellEffect ShieldDestroyedSpellEffect { get; set; }

        public override void Activate()
        {
            base.Activate();
            
            // Added at activation and removed in Deactivate, so each activation needs a matching
            // deactivation or the handler stays subscribed.
            GlobalContext.GetSignal<SpellBlockedSignal>().AddListener(this.OnDamageBlocked);

            foreach (var shieldTarget in this.spellData.Targets)
            {
                var modifier = new ShieldModifier(shieldTarget.Player, shieldTarget.Power);
                var shield = new ActiveShield(shieldTarget.Power);

                var shieldModel = GlobalContext.GetModel<ShieldModel>();
                shieldModel.AddShield(shieldTarget.Player, shield);

                // The filter is read at activation time, so changing DamageFilter later does not
                // affect shields already placed.
                modifier.Filter = this.DamageFilter;
                activeModifiers.Add(new ShieldEntry(shieldTarget.Player, shield, modifier));
                GlobalContext.GetModel<IMatchDamageModel>().AddModifier(shieldTarget.Player, modifier);
            }
        }

        public override void Deactivate(ESpellEffectTriggers trigger)
        {
            base.Deactivate(trigger);

            GlobalContext.GetSignal<SpellBlockedSignal>().RemoveListener(this.OnDamageBlocked);
            var shieldModel = GlobalContext.GetModel<ShieldModel>();

            foreach (var entry in activeModifiers)
            {
                // Removal uses the same shield and modifier instances that were stored at
                // activation.
                shieldModel.RemoveShield(entry.Player, entry.Shield);
                GlobalContext.GetModel<IMatchDamageModel>().RemoveModifier(entry.Player, entry.Modifier);
            }

            if (this.ShieldDestroyedSpellEffect != null)
            {
                this.ShieldDestroyedSpellEffect.Execute(this.spellData);
            }
        }

        public override ISpellEffect Clone()
        {
            // The clone shares the filter instance but gets its own copies of both effects. Its
            // modifier list starts empty.
            var clone = new ActiveShieldSpellEffect(this.activeDuration);
            clone.DamageFilter = this.DamageFilter;
            if (this.BlockedSpellEffect != null)
            {
                clone.BlockedSpellEffect = this.BlockedSpellEffect.Clone();
            }

            if (this.ShieldDestroyedSpellEffect != null)
            {
                clone.ShieldDestroyedSpellEffect = this.ShieldDestroyedSpellEffect.Clone();
            }

            return clone;
        }

        private void OnDamageBlocked(DamageBlockVO vo)
        {
            // The blocked signal is shared by every shield, so blocks on players outside this
            // cast's targets are ignored.
            var myTarget = this.spellData.Targets.Find(targetVo => targetVo.Player == vo.DamageVo.Target);
            if (myTarget == null)
            {
                return;
            }

            this.spellData.SetSpellCastParameter(ESpellCastParameters.BLOCKED, vo);

            if (vo.IsBlockedCompletely)
            {
                this.spellData.SpellEntity.FireTrigger(ESpellEffectTriggers.OnBlock, this.spellData);

                if (this.BlockedSpellEffect != null)
                {
                    // A clone is executed instead of the stored effect, so each full block runs a
                    // separate instance.
                    this.BlockedSpellEffect.Clone().Execute(this.spellData);
                }
            }
            else
            {
                if (this.ShieldDestroyedSpellEffect != null)
                {
                    this.ShieldDestroyedSpellEffect.Execute(this.spellData);
                }
            }
        }

        private class ShieldEntry
        {
            public readonly SuperSpellPlayer Player;
            public readonly ActiveShield Shield;
            public readonly ShieldModifier Modifier;

            public ShieldEntry(SuperSpellPlayer player, ActiveShield shield, ShieldModifier modifier)
            {
                this.Player = player;
                this.Shield = shield;
                this.Modifier = modifier;
            }
        }
    }
}
