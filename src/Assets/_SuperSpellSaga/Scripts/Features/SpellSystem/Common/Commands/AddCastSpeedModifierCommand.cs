/*
 * Adds a cast speed modifier for a player by passing both arguments to the shared
 * CastSpeedModifierModel. RemoveCastSpeedModifierCommand undoes it through the same model.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands
{
    public class AddCastSpeedModifierCommand : ICommand<SuperSpellPlayer, CastSpeedModifier>
    {
        private readonly CastSpeedModifierModel model;

        public AddCastSpeedModifierCommand(CastSpeedModifierModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// param1 is the player and param2 the modifier, in the order AddModifier receives them.
        /// </summary>
        public void Execute(SuperSpellPlayer param1, CastSpeedModifier param2)
        {
            model.AddModifier(param1, param2);
        }
    }
}
