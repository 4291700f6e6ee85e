/*
 * Turns a fixed list of destroyed grid entries into mana drops and gives the caster experience.
 * For each entry it looks up the owner's grid visual, converts the entry's coordinate to a world
 * position and dispatches a drop signal from there. It then grants chargeAmount experience once
 * and finishes synchronously.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class ChargeSpellBarSpellEffect : ASpellEffect
    {
        readonly ObscuredInt chargeAmount;
        readonly List<DestroyedGridEntryVo> entries;

        public ChargeSpellBarSpellEffect(ObscuredInt chargeAmount, List<DestroyedGridEntryVo> entries)
        {
            this.chargeAmount = chargeAmount;
            this.entries = entries;
        }

        public override void Execute(SpellCastVO castVo)
        {
            DropManaSignal dropSignal = GlobalContext.GetSignal<DropManaSignal>();
            // The entries come from the constructor, not from the cast, so every execution drops
            // at the same positions; an empty list grants experience without drops.
            foreach (var entry in entries)
            {
                GridVisualizer gridToUse = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(entry.Owner);
                Vector3 position = gridToUse.GetWorldPosition(entry.Coordinate);
                dropSignal.Dispatch(castVo.Caster, position);
            }
            castVo.Caster.EarnXp(chargeAmount);
            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            return new ChargeSpellBarSpellEffect(chargeAmount, entries);
        }
    }
}
