/*
 * Runs a source effect repeatCount times, each run on a fresh clone of both the effect and the
 * cast data, spaced intervalInTicks apart through MatchTickService. It counts the clones that
 * report completion and finishes itself once that count reaches repeatCount.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl
{
    public class RepeatedSpellEffect : ASpellEffect
    {
        private readonly ISpellEffect source;
        private readonly ObscuredInt repeatCount;
        private readonly ObscuredInt intervalInTicks;

        public RepeatedSpellEffect(ISpellEffect source, ObscuredInt repeatCount, ObscuredInt intervalInTicks)
        {
            this.source = source;
            this.repeatCount = repeatCount;
            this.intervalInTicks = intervalInTicks;
        }

        #region implemented abstract members of ASpellEffect

        /// <summary>
        /// Counts finished clones of the current Execute; Execute resets it to 0 before scheduling
        /// runs.
        /// </summary>
        private int finishedInstanceCount;

        public override void Execute(SpellCastVO castVo)
        {
            finishedInstanceCount = 0;
            // Run i starts intervalInTicks * i ticks from now: with 3 repeats and an interval of
            // 5, runs start at 0, 5 and 10 ticks.
            for (int i = 0; i < repeatCount; ++i)
            {
                // Each run gets its own deep copy of the cast data and its own clone of the
                // source, so runs share no per-run state.
                SpellCastVO spellDataInstance = castVo.Clone(true);
                ISpellEffect instance = source.Clone();
                // The listener is attached before the delayed call is scheduled, so even a run
                // that finishes at once is counted.
                instance.ExecutionFinishedSignal.AddListenerOnce(OnInstanceFinished);
                GlobalContext.GetService<MatchTickService>().DelayCall(intervalInTicks * i, () => instance.Execute(spellDataInstance));
            }
        }

        void OnInstanceFinished(ISpellEffectResult spellEffectResult)
        {
            // Completion depends only on how many clones have finished, not on their order: with 3
            // repeats the effect finishes on the third report.
            ++finishedInstanceCount;
            if (finishedInstanceCount >= repeatCount)
                FinishExecution();
        }

        #endregion

        #region ISpellEffect implementation

        public override ISpellEffect Clone()
        {
            // The source is cloned too, so the copy never shares a source instance with this
            // effect.
            return new RepeatedSpellEffect(source.Clone(), repeatCount, intervalInTicks);
        }

        #endregion
    }
}
