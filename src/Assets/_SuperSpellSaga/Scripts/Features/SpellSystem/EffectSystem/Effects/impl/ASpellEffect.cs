/*
 * Base for spell effects that report completion through a finish signal. Subclasses do their work
 * in Execute and call FinishExecution once done. FinishExecution builds the result via
 * CreateResult, stores it in Result and dispatches it to listeners such as sequences or
 * decorators.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.SpellEffectResults;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl
{
    public abstract class ASpellEffect : ISpellEffect
    {
        readonly Signal<ISpellEffectResult> executionFinishedSignal;

        protected ASpellEffect()
        {
            executionFinishedSignal = new Signal<ISpellEffectResult>();
        }

        public ISignal<ISpellEffectResult> ExecutionFinishedSignal { get { return executionFinishedSignal; } }

        public ISpellEffectResult Result { get; private set; }

        public virtual void Execute(SpellCastVO castVo)
        {
            FinishExecution();
        }

        protected virtual void FinishExecution()
        {
            // Result is stored before the dispatch so listeners that read Result during the
            // callback already see the new value.
            Result = CreateResult();
            executionFinishedSignal.Dispatch(Result);
        }
        protected virtual ISpellEffectResult CreateResult()
        {
            return DefaultSpellEffectResult.Success;
        }
        public abstract ISpellEffect Clone();
    }
}
