/*
 * Makes an active spell effect the current one for its caster. It first dispatches the cancel
 * signal for that caster, then stores the new effect, activates it and announces it through the
 * set signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands
{
    public class SetActiveSpellEffectCommand : ICommand<ActiveSpell>
    {
        private readonly ActiveSpellEffectModel model;

        public SetActiveSpellEffectCommand(ActiveSpellEffectModel model)
        {
            this.model = model;
        }
        
        public void Execute(ActiveSpell activeEffect)
        {
            var signal = GlobalContext.GetSignal<CancelActiveSpellEffectSignal>();
            signal.Dispatch(activeEffect.SpellData.Caster);

            // The model keeps one effect per caster, so this replaces any entry still held for
            // that player.
            this.model.SetActiveEffect(activeEffect.SpellData.Caster, activeEffect);
            activeEffect.Activate();

            var activeSpell = GlobalContext.GetSignal<ActiveSpellEffectSetSignal>();
            activeSpell.Dispatch(activeEffect);
        }
    }
}
