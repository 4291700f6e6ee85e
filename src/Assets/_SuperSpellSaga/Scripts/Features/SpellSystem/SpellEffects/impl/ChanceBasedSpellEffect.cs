/*
 * Rolls the caster's match randomizer and runs either the success effect or the optional fail
 * effect, finishing only when the chosen follow-up finishes. With no fail effect, a failed roll
 * finishes immediately with the default result. The randomizer is taken per caster from the match
 * randomize model.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class ChanceBasedSpellEffect : ASpellEffect
    {
        readonly ObscuredInt chance;
        readonly ISpellEffect successEffect;
        readonly ISpellEffect failEffect;

        public ChanceBasedSpellEffect(ObscuredInt chance, ISpellEffect successEffect, ISpellEffect failEffect = null)
        {
            this.chance = chance;
            this.successEffect = successEffect;
            this.failEffect = failEffect;
        }

        public override void Execute(SpellCastVO castVo)
        {
            var randomValue = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(castVo.Caster).Range(0, 101);
            // A roll succeeds when it is below chance: with chance 30, a roll of 29 succeeds and a
            // roll of 30 fails.
            ObscuredBool isSuccess = randomValue < chance;
            if (isSuccess)
            {
                // The listener is added once, before Execute, so a follow-up that finishes
                // synchronously is still caught and repeated casts don't stack listeners.
                successEffect.ExecutionFinishedSignal.AddListenerOnce(OnFollowupSpellEffectFinished);
                successEffect.Execute(castVo);
            }
            else if (failEffect != null)
            {
                failEffect.ExecutionFinishedSignal.AddListenerOnce(OnFollowupSpellEffectFinished);
                failEffect.Execute(castVo);
            }
            else
            {
                base.Execute(castVo);
            }
        }

        void OnFollowupSpellEffectFinished(ISpellEffectResult obj)
        {
            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            return new ChanceBasedSpellEffect(chance, successEffect, failEffect);
        }
    }
}
