/*
 * Declares a service that takes one TrackingData value per send call.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking
{
    public interface ITrackingService
    {
        void SendTrackingData(TrackingData trackingData);
    }
}
