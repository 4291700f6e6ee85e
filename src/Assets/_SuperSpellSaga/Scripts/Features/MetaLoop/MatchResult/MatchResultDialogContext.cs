/*
 * Holds the data MatchResultDialog reads on open: the match outcome, the game mode played and an
 * optional reward. When the reward is null, a rewarding victory waits for RewardsReceivedSignal
 * instead.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
    public class MatchResultDialogContext : IDialogContext
    {
        public EMatchResults MatchResult
        {
            get; set;
        }

        public IGameMode GameMode
        {
            get; set;
        }

        public Reward MatchReward
        {
            get; set;
        }
    }
}
