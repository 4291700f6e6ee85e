/*
 * Dispatches the cancel-active-spell signal once for each target player of the cast, then finishes
 * synchronously through the base Execute; what cancellation does is left to the signal's
 * listeners. A cast with no targets dispatches nothing but still finishes.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class CancelActiveSpellSpellEffect : ASpellEffect
    {
        public CancelActiveSpellSpellEffect() { }

        public override void Execute(SpellCastVO castVo)
        {
            foreach (SpellCastTargetVO target in castVo.Targets)
            {
                GlobalContext.GetSignal<CancelActiveSpellEffectSignal>().Dispatch(target.Player);
            }
            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            return new CancelActiveSpellSpellEffect();
        }
    }
}
