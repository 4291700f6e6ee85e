/*
 * Schedules a local push notification for when the next idle reward can be collected, using the
 * profile's remaining idle-reward time as the delay. Its parameter pair matches the payload of
 * IdleRewardCollectedSignal. When no notification service is registered it only logs a warning.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Commands.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta
{
	public class AddPushNotification_IdleRewardCollectedCommand : ICommand<IdleRewardDefinition, Reward>
	{
		private const string TEMPLATE_ID = "726613f2-0e4c-4efd-870d-a20aa9e6ea6e";
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (AddPushNotification_IdleRewardCollectedCommand));

		public AddPushNotification_IdleRewardCollectedCommand()
		{
		}

		public void Execute(IdleRewardDefinition shopPackage, Reward reward)
		{
			var notificationService = GameUtilities.Communication.Registries.impl.GlobalContext.GetService<INotificationService>();
			if (notificationService == null) {
				LOGGER.LogWarning("No notification service available!");
				return;
			}
			var profile = GameUtilities.Communication.Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
			// Read from the profile at run time. When run from IdleRewardCollectedSignal,
			// CollectIdleRewardCommand has already applied the backend user data.
			var timeToWait = profile.NextIdleRewardTimeLeft.Value;
			notificationService.SchedulePushNotification("IDLE_REWARD_READY_TO_COLLECT", TEMPLATE_ID, timeToWait, false);
		}
	}
}
