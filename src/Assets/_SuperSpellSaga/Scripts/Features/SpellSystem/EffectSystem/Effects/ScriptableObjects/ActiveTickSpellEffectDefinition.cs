/*
 * Obsolete ticking effect: it wraps the tick effect in a TickingSpellEffect whose length comes
 * from SpellDurationService and whose interval is the inspector value used unchanged, with no
 * visuals, no audio and no audio handle.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_Active", menuName = "SuperSpellSaga/Spells/Effects/Active Spell", order = 1)]
    [Obsolete]
    public class ActiveTickSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private EActiveSpellEffectDurations statusEffectDuration;
        [SerializeField]
        private ObscuredInt tickInterval;
        [SerializeField]
        private ASpellEffectDefinition tickEffect;

        public override ISpellEffect GetEffect()
        {
            ObscuredInt duration = GlobalContext.GetService<SpellDurationService>().GetStatusEffectTicks(this.statusEffectDuration);

            // Here the interval is set directly rather than computed by dividing the total
            // duration by a count.
            return new TickingSpellEffect(
                this.tickEffect.GetEffect(),
                duration,
                tickInterval,
                null);
        }
    }
}
