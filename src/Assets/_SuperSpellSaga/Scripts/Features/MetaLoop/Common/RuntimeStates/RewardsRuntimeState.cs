/*
 * Holds the list of rewards received so far; RewardReceivedCommand adds each reward it handles to
 * ReceivedRewards.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates
{
    public class RewardsRuntimeState : IRuntimeState
    {

        public readonly List<Assets._SuperSpellSaga.Scripts.Meta.Rewards.Reward> ReceivedRewards = new List<Assets._SuperSpellSaga.Scripts.Meta.Rewards.Reward>();

    }
}
