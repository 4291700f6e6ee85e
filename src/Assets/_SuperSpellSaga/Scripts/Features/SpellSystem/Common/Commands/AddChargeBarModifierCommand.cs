/*
 * Adds a charge bar modifier for a player by forwarding both arguments to
 * ChargeBarModifierModel.AddModifier. The command keeps no state besides the injected model.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class AddChargeBarModifierCommand : ICommand<SuperSpellPlayer, ChargeBarModifier>
    {
        private readonly ChargeBarModifierModel model;

        public AddChargeBarModifierCommand(ChargeBarModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// RemoveChargeBarModifierCommand passes the same pair to RemoveModifier to undo this.
        /// </summary>
        public void Execute(SuperSpellPlayer player, ChargeBarModifier modifier)
        {
            model.AddModifier(player, modifier);
        }
    }
}
