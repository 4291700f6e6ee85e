/*
 * Bridge from the game's tracking service to Fabric Answers. Init registers it under the
 * PurchasedInAppVerified key, and each event's Price metric, Currency attribute and ProductId
 * attribute become a purchase log marked successful.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tracking;
using Fabric.Answers;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Fabric
{
	public class AnswersTrackingService : IService, ITrackingService
	{
		public void Init()
		{
			TrackingService trackingService = GlobalContext.GetService<TrackingService>();
			trackingService.RegisterTrackingService("PurchasedInAppVerified", this);
		}
		
		public void SendTrackingData(TrackingData trackingData)
		{
			decimal price              = (decimal)trackingData.Metrics["Price"];
			string  currency           = trackingData.Attributes["Currency"];
			string  productIdentifier  = trackingData.Attributes["ProductId"];

			Answers.LogPurchase(price, currency, true, productIdentifier);
		}
	}
}
