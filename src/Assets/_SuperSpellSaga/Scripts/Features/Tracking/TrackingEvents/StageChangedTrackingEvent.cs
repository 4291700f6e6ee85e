/*
 * Reacts to the player's stage id moving from one value to another by sending StageFinish for the
 * old stage and then StageStart for the new one, each tagged with the stage's name from the game
 * database; an unchanged id sends nothing.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking.TrackingEvents
{
    public class StageChangedTrackingEvent : ABaseTrackingEvent<int,int>
    {
        public override void EventReceived(int oldValue, int newValue)
        {
            if(oldValue==newValue)
            {
                return;
            }

            // The database is fetched from the global context on each change rather than held in a
            // field.
            GameDatabase database = GameUtilities.Communication.Registries.impl.GlobalContext.GetModel<GameDatabaseModel>().Datbase;

            OnStageFinish(oldValue, database);

            OnStageStart(newValue, database);
        }

        private void OnStageStart(int stageId, GameDatabase database)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "StageStart";
            trackingData.Attributes.Add("Stage", database.GetStageDefinition(stageId).StageName);
            Send(trackingData);
        }

        private void OnStageFinish(int stageId, GameDatabase database)
        {
            TrackingData trackingData = new TrackingData();
            trackingData.TrackingName = "StageFinish";
            trackingData.Attributes.Add("Stage", database.GetStageDefinition(stageId).StageName);
            Send(trackingData);
        }
    }
}
