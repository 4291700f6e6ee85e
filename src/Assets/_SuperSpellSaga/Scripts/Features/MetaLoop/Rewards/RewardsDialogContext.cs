/*
 * Holds the data passed to the rewards dialog: the intro setup, the rewards to show and a callback
 * for when the dialog closes.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class RewardsDialogContext : IDialogContext
    {
        public RewardIntroSetup IntroSetup;
        public Reward Rewards;
        public Action DialogClosedCallback;
    }
}
