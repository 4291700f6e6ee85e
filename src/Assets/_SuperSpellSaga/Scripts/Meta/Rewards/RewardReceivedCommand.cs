/*
 * Logs the reward's condition type and adds the reward to ReceivedRewards in the
 * RewardsRuntimeState from the runtime state model. Rewards keep adding up across calls, this
 * command never removes any, and the same reward sent twice is added twice.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class RewardReceivedCommand : ICommand<Reward>
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger( typeof( RewardReceivedCommand ) );

        #region ICommand implementation

        public void Execute( Reward reward )
        {
            LOGGER.LogInfo("Reward Received: {0}",reward.ConditionType);
            var rewardState = GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<RewardsRuntimeState>();
            rewardState.ReceivedRewards.Add(reward);
        }

        #endregion
    }
}
