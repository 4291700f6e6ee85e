/*
 * Cancels a player's active spell effect, reached from four inputs: a player, a cast (through its
 * caster), damage taken and a damage block. Every path ends in the player overload, which
 * deactivates the effect, clears it from the model and announces the cancel. A player with no
 * active effect is left alone.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands
{
    public class CancelActiveSpellEffectCommand : ICommand<SuperSpellPlayer>, ICommand<SpellCastVO>, ICommand<PlayerDamageVO>, ICommand<DamageBlockVO>
    {
        private readonly ActiveSpellEffectModel model;

        public CancelActiveSpellEffectCommand(ActiveSpellEffectModel model)
        {
            this.model = model;
        }

        public void Execute(PlayerDamageVO damageVo)
        {
            var activeSpell = this.model.GetActiveEffect(damageVo.Target);
            // Damage cancels only when it exceeds the effect's cast power. With cast power 5, 6
            // damage cancels and 5 does not.
            if (activeSpell != null
                && damageVo.AppliedDamage > activeSpell.SpellData.CastPower)
            {
                this.Execute(damageVo.Target);
            }
        }

        public void Execute(DamageBlockVO damageBlockVo)
        {
            // Only a partial block cancels; a complete block leaves the effect running.
            if (!damageBlockVo.IsBlockedCompletely)
            {
                this.Execute(damageBlockVo.DamageVo.Target);
            }
        }

        public void Execute(SpellCastVO castVo)
        {
            this.Execute(castVo.Caster);
        }

        public void Execute(SuperSpellPlayer player)
        {
            var activeSpell = this.model.GetActiveEffect(player);
            if (activeSpell != null)
            {
                // Deactivate runs before the model is cleared and the signal is sent, so listeners
                // receive an effect that has already stopped.
                activeSpell.Deactivate(ESpellEffectTriggers.OnCancel);
                this.model.SetActiveEffect(player, null);
                GlobalContext.GetSignal<ActiveSpellEffectCanceledSignal>().Dispatch(activeSpell);
            }
        }
    }
}
