/*
 * Ends every active spell effect at once by deactivating each with the timeout trigger and
 * clearing it from the model. Unlike the per-tick expiry, it dispatches no timed-out signal.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class StopAllActiveSpellsCommand : ICommand
    {
        private readonly ActiveSpellEffectModel activeSpellEffectModel;

        public StopAllActiveSpellsCommand(ActiveSpellEffectModel activeSpellEffectModel)
        {
            this.activeSpellEffectModel = activeSpellEffectModel;
        }

        public void Execute()
        {
            List<ActiveSpell> buffer = ListPool<ActiveSpell>.Get();
            // Copied first because the model's dictionary changes inside the loop.
            buffer.AddRange(this.activeSpellEffectModel.GetActiveSpellEffects());

            foreach (var activeEffect in buffer)
            {
                // Because this uses the timeout trigger, effects that stop their sound only on
                // other triggers, such as TickingSpellEffect, let it play out.
                activeEffect.Deactivate(ESpellEffectTriggers.OnTimeOut);
                this.activeSpellEffectModel.SetActiveEffect(activeEffect.SpellData.Caster, null);
            }

            ListPool<ActiveSpell>.Pool(buffer);
        }
    }
}
