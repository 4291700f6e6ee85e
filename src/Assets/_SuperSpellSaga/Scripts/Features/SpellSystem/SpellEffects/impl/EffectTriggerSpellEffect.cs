/*
 * Fires a trigger on the cast's spell entity, passing the cast data along, then finishes. Whatever
 * the entity runs synchronously in response to the trigger happens before this effect's finish
 * signal, so a sequence moves on only after it.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class EffectTriggerSpellEffect : ASpellEffect
    {
        readonly ESpellEffectTriggers trigger;

        public EffectTriggerSpellEffect(ESpellEffectTriggers trigger)
        {
            this.trigger = trigger;
        }

        public override void Execute(SpellCastVO castVo)
        {
            castVo.SpellEntity.FireTrigger(trigger, castVo);
            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            return new EffectTriggerSpellEffect(trigger);
        }
    }
}
