/*
 * Removes a cast speed modifier from a player by passing both arguments to
 * CastSpeedModifierModel.RemoveModifier. This is the reverse of AddCastSpeedModifierCommand.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class RemoveCastSpeedModifierCommand : ICommand<SuperSpellPlayer, CastSpeedModifier>
    {
        private readonly CastSpeedModifierModel model;

        public RemoveCastSpeedModifierCommand(CastSpeedModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// param1 is the player and param2 the modifier, matching the order
        /// AddCastSpeedModifierCommand uses.
        /// </summary>
        public void Execute(SuperSpellPlayer param1, CastSpeedModifier param2)
        {
            model.RemoveModifier(param1, param2);
        }
    }
}
