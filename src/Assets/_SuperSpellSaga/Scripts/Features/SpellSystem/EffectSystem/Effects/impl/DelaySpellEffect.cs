/*
 * Finishes a set number of match ticks after Execute, instead of immediately, by asking the match
 * tick service to call back later. Execute returns before completion, so anything chained on the
 * finish signal waits for the delay. The cast data is kept so subclasses can act on it in
 * OnDelayedExecute.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl
{
    public class DelaySpellEffect : ASpellEffect
    {
        protected SpellCastVO castData { get; private set; }
        protected readonly int delayInTicks;

        public DelaySpellEffect(int delayInTicks)
        {
            this.delayInTicks = delayInTicks;
        }

        public override void Execute(SpellCastVO castVo)
        {
            castData = castVo;

            GlobalContext.GetService<MatchLogger>().Log("DelaySpellEffect started with ticks = {0}", delayInTicks);
            GlobalContext.GetService<MatchTickService>().DelayCall(delayInTicks, OnDelayedExecute);
        }

        public override ISpellEffect Clone()
        {
            return new DelaySpellEffect(delayInTicks);
        }

        /// <summary>
        /// Overrides need to reach FinishExecution, through base or directly, or the effect never
        /// completes.
        /// </summary>
        protected virtual void OnDelayedExecute()
        {
            GlobalContext.GetService<MatchLogger>().Log("DelaySpellEffect finished delay");
            FinishExecution();
        }
    }
}
