/*
 * Model-backed service that answers timing questions about match actions by delegating to
 * MatchTurnService, and tells whether an action is already held in the model's pending or
 * scheduled collections.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services
{
    public class MatchActionService : AModelService<MatchActionModel, IMatchActionModel>
    {
        #region Constructors

        public MatchActionService(MatchActionModel model) : base(model)
        {
        }

        #endregion

        /// <summary>
        /// MatchTurnService is looked up from GlobalContext on each call rather than stored.
        /// </summary>
        public ObscuredInt GetNextPossibleExecutionTurn()
        {
            return GlobalContext.GetService<MatchTurnService>().GetNextLockStepTurn();
        }

        public ObscuredFloat GetTimeUntilAction(IAction action)
        {
            // The time is measured to the action's ExecutionTurn, as MatchTurnService computes it.
            return GlobalContext.GetService<MatchTurnService>().GetTimeUntilTurn(action.ExecutionTurn);
        }

        public ObscuredBool IsActionRegistered(IAction action)
        {
            // An action counts as registered when either collection contains it.
            return model.PendingActions.Contains(action) || model.ScheduledActions.Contains(action);
        }
    }
}
