/*
 * A state condition that returns the IsMatchRunning flag of the match state model given at
 * construction, so its result changes whenever that flag does.
 */
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{

    public class IsMatchRunningCondition : IStateCondition
    {
        readonly IMatchStateModel matchStateModel;

        public IsMatchRunningCondition(IMatchStateModel matchStateModel)
        {
            this.matchStateModel = matchStateModel;
        }

        public bool IsFullfilled()
        {
            return matchStateModel.IsMatchRunning;
        }
    }
}
