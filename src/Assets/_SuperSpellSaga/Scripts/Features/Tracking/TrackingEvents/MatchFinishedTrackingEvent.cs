/*
 * Turns a finished-match result into a MatchLost event carrying the losing player's hero
 * definition id, sent only when the winner is not the local player; draws return before Winner is
 * read, so a draw never has its Winner or Loser touched.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class MatchFinishedTrackingEvent : ABaseTrackingEvent<MatchResultVO>
    {
        public override void EventReceived(MatchResultVO matchResult)
        {
            if (matchResult.IsDraw)
            {
                return;
            }
            
            if (matchResult.Winner.IsLocalPlayer)
            {
            }
            else
            {
                // The hero attribute comes from the loser's profile, e.g. a loser whose
                // CharacterDefinitionId is 7 yields Hero "7".
                OnMatchLost(matchResult.Loser);
            }
        }

        private void OnMatchWon( SuperSpellPlayer player)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "MatchWon";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("Hero", player.PlayerProfile.CharacterDefinitionId.ToString());

            Send(trackingData);
        }

        private void OnMatchLost(SuperSpellPlayer player)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "MatchLost";
            trackingData.Attributes = new Dictionary<string, string>();
            trackingData.Attributes.Add("Hero", player.PlayerProfile.CharacterDefinitionId.ToString());

            Send(trackingData);
        }
    }
}
