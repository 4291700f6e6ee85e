/*
 * Runs child effects one after another, starting each only when the previous one signals
 * completion, and finishes after the last; every child gets the same cast data. Because progress
 * is driven from the finish callback, children may finish synchronously or later.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl
{
    public class SpellEffectSequence : ASpellEffect
    {
        readonly List<ISpellEffect> sequence;
        SpellCastVO castData;
        int currentEffectIndex;

        public SpellEffectSequence(params ISpellEffect[] effectSequence)
        {
            sequence = new List<ISpellEffect>(effectSequence);
        }

        public SpellEffectSequence(IEnumerable<ISpellEffect> effectSequence)
        {
            sequence = new List<ISpellEffect>(effectSequence);
        }

        public override void Execute(SpellCastVO castVo)
        {
            castData = castVo;
            // Resetting the index lets the same sequence be executed again from its first child.
            currentEffectIndex = 0;
            ExecuteNextEffect();
        }

        public override ISpellEffect Clone()
        {
            var deepCopy = new List<ISpellEffect>(sequence.Count);
            foreach (var effect in sequence)
                deepCopy.Add(effect.Clone());
            return new SpellEffectSequence(deepCopy);
        }

        private void ExecuteNextEffect()
        {
            // An empty sequence finishes at once on the first call.
            if (currentEffectIndex >= sequence.Count)
            {
                FinishExecution();
                return;
            }

            var currentEffect = sequence[currentEffectIndex];
            // The index advances before the child runs, because a child that finishes
            // synchronously re-enters ExecuteNextEffect from inside Execute and must see the next
            // position.
            currentEffectIndex++;
            currentEffect.ExecutionFinishedSignal.AddListenerOnce(OnChildEffectFinished);
            currentEffect.Execute(castData);
        }

        void OnChildEffectFinished(ISpellEffectResult spellEffectResult)
        {
            ExecuteNextEffect();
        }
    }
}
