/*
 * Stores the given synchronization flag on MatchStateModel.IsSynching as is, with no check and no
 * signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class UpdateMatchStateSynchronizationCommand : ICommand<ObscuredBool>
    {
        private readonly MatchStateModel matchStateModel;

        public UpdateMatchStateSynchronizationCommand(MatchStateModel matchStateModel)
        {
            this.matchStateModel = matchStateModel;
        }

        public void Execute(ObscuredBool isSynching)
        {
            matchStateModel.IsSynching = isSynching;
        }
    }
}
