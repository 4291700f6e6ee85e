/*
 * Builds a MatchWon event from a won match and its reward: the winner's hero id as an attribute
 * and the hero runes, stage points and soft currency amounts as metrics; a null result or reward
 * sends nothing.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class MatchWonTrackingEvent : ABaseTrackingEvent<MatchResultVO, Reward>
    {
        public override void EventReceived(MatchResultVO result, Reward reward)
        {
            if(result==null||reward==null)
            {
                return;
            }

            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "MatchWon";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("Hero", result.Winner.PlayerProfile.CharacterDefinitionId.ToString());

            trackingData.Metrics = new Dictionary<string, float>();
            SimpleValueReward heroRunesReward = reward.GetReward<SimpleValueReward>(ERewardType.HERO_RUNES);
            // A missing hero-runes reward is recorded as 0 rather than left out, so each sent
            // MatchWon carries all three metric keys; soft currency below follows the same rule.
            trackingData.Metrics.Add("HeroRunes", heroRunesReward == null ? 0 : heroRunesReward.Amount);
            trackingData.Metrics.Add("StagePoints", reward.GetReward<SimpleValueReward>(ERewardType.STAGE_POINTS).Amount);
            SimpleValueReward softCurrencyReward = reward.GetReward<SimpleValueReward>(ERewardType.SOFT_CURRENCY);
            trackingData.Metrics.Add("SoftCurrency", softCurrencyReward == null ? 0 : softCurrencyReward.Amount);

            Send(trackingData);
        }
    }
}
