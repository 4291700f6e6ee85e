/*
 * Expires active spell effects whose end tick has been reached. Each one is deactivated with the
 * timeout trigger, removed from the model and announced through the timed-out signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands
{
    public class UpdateActiveSpellEffectsCommand : ICommand
    {
        private readonly ActiveSpellEffectModel model;

        public UpdateActiveSpellEffectsCommand(ActiveSpellEffectModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            var currentTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;

            var buffer = ListPool<ActiveSpell>.Get();
            // The effects are copied into a pooled list because the model's listing lazily walks a
            // dictionary that the loop changes. Editing a dictionary while enumerating it breaks
            // the enumeration. The list goes back to the pool at the end.
            buffer.AddRange(this.model.GetActiveSpellEffects());

            foreach (var effect in buffer)
            {
                // An effect that ends at tick 15 expires once the current tick is 15 or later.
                if (effect.EndTick <= currentTick)
                {
                    effect.Deactivate(ESpellEffectTriggers.OnTimeOut);
                    model.SetActiveEffect(effect.SpellData.Caster, null);

                    var sweepSignal = GlobalContext.GetSignal<ActiveSpellEffectTimedOutSignal>();
                    sweepSignal.Dispatch(effect);
                }
            }

            buffer.Pool();
        }
    }
}
