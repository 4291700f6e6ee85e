/*
 * Heals each target of a cast by that target's power, using one HealEffectComponent that belongs
 * to this instance, and then signals completion. All the work happens inside Execute, so every
 * heal is done before FinishExecution fires.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl
{
    public class HealSpellEffect : ASpellEffect
    {
        private readonly HealEffectComponent healEffectComponent = new HealEffectComponent();

        #region implemented abstract members of ASpellEffect

        public override void Execute(SpellCastVO castVo)
        {
            foreach (var target in castVo.Targets)
            {
                healEffectComponent.Execute(target.Player, target.Power, castVo);
            }
            // Finishing after the loop means listeners on ExecutionFinishedSignal see every heal
            // already applied; with no targets it finishes without healing.
            FinishExecution();
        }

        #endregion

        #region ISpellEffect implementation

        public override ISpellEffect Clone()
        {
            // The clone gets its own HealEffectComponent from the field initializer.
            return new HealSpellEffect();
        }

        #endregion
    }
}
