/*
 * Wraps another spell effect so a subclass can add behaviour around it. Execute forwards to the
 * wrapped effect, and the wrapped effect's finish signal is relayed through the decorator's own
 * signal. Subclasses can override either step, for example to act before delegating or to change
 * what happens on completion.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl
{
    public abstract class ASpellEffectDecorator : ISpellEffect
    {
        protected readonly ISpellEffect source;
        readonly Signal<ISpellEffectResult> executionFinishedSignal;

        public ASpellEffectDecorator(ISpellEffect source)
        {
            this.source = source;
            // Subscribing in the constructor means every finish of the source is relayed, whoever
            // executed it.
            source.ExecutionFinishedSignal.AddListener(OnSourceExecutionFinished);
            executionFinishedSignal = new Signal<ISpellEffectResult>();
        }

        public ISignal<ISpellEffectResult> ExecutionFinishedSignal { get { return executionFinishedSignal; } }

        public virtual void Execute(SpellCastVO castVo)
        {
            source.Execute(castVo);
        }

        protected virtual void OnSourceExecutionFinished(ISpellEffectResult result)
        {
            executionFinishedSignal.Dispatch(result);
        }

        public abstract ISpellEffect Clone();
    }
}
