/*
 * Chains two effects: it runs previousSpellEffect on the cast and waits for its result. On
 * success, it builds a follow-up with followupFunc from that result and runs it on the same cast
 * data, finishing when the follow-up finishes. On failure, it finishes at once. The cast is cached
 * in Execute because the follow-up starts from the finish callback, not from Execute.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class OnSpellEffectSuccessfullSpellEffect : ASpellEffect
    {
        private readonly ISpellEffect previousSpellEffect;
        private readonly Func<ISpellEffectResult,ISpellEffect> followupFunc;
        private SpellCastVO cachedSpellCastVo;

        public OnSpellEffectSuccessfullSpellEffect(ISpellEffect previousSpellEffect, Func<ISpellEffectResult,ISpellEffect> followupFunc)
        {
            this.previousSpellEffect = previousSpellEffect;
            this.followupFunc = followupFunc;
        }

        #region implemented abstract members of ASpellEffec

        public override void Execute(SpellCastVO castVo)
        {
            cachedSpellCastVo = castVo;
            // The listener is attached before Execute, so a previous effect that finishes
            // synchronously inside Execute is still caught.
            previousSpellEffect.ExecutionFinishedSignal.AddListenerOnce(OnExecute);
            previousSpellEffect.Execute(castVo);
        }

        private void OnExecute(ISpellEffectResult result)
        {
            if (result.WasSuccessfull)
            {
                // The follow-up is chosen from the result, so what it does can depend on what the
                // previous effect produced.
                var nextEffect = followupFunc(result);
                nextEffect.ExecutionFinishedSignal.AddListenerOnce(OnFollowupSpellEffectFinished);
                // The follow-up receives the same cached cast object, not a copy, so changes the
                // previous effect made to it are visible.
                nextEffect.Execute(cachedSpellCastVo);
            }
            else
            {
                FinishExecution();
            }
        }

        void OnFollowupSpellEffectFinished (ISpellEffectResult obj)
        {
            FinishExecution();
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
