/*
 * Stores the given flag as the player input model's InputAllowed value; the command has no other
 * effect.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class SetInputAllowedCommand : ICommand<ObscuredBool>
    {
        private readonly MatchPlayerInputModel model;

        public SetInputAllowedCommand(MatchPlayerInputModel model)
        {
            this.model = model;
        }

        public void Execute(ObscuredBool isAllowed)
        {
            model.InputAllowed = isAllowed;
        }
    }
}
