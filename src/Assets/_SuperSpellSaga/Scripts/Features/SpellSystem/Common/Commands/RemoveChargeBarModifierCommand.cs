/*
 * Removes a charge bar modifier from a player through the injected ChargeBarModifierModel. It
 * mirrors AddChargeBarModifierCommand with the same argument order.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class RemoveChargeBarModifierCommand : ICommand<SuperSpellPlayer, ChargeBarModifier>
    {
        private readonly ChargeBarModifierModel model;

        public RemoveChargeBarModifierCommand(ChargeBarModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// The player and modifier pair is forwarded unchanged, so the modifier passed should be
        /// the one that was added.
        /// </summary>
        public void Execute(SuperSpellPlayer player, ChargeBarModifier modifier)
        {
            model.RemoveModifier(player, modifier);
        }
    }
}
