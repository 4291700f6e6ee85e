/*
 * Schedules a push notification when a quest starts, keyed by the quest's Id and delayed by its
 * RewardDefinition's DurationInSeconds. Keying by Id lets
 * RemovePushNotification_QuestFinishedCommand delete this quest's notification later.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Commands.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
	public class AddPushNotification_QuestStartedCommand : ICommand<MapReward>
	{
		private const string TEMPLATE_ID = "eac78431-203b-4409-904a-c5f002b6c99b";
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (AddPushNotification_QuestStartedCommand));

		public AddPushNotification_QuestStartedCommand()
		{
		}

		public void Execute(MapReward quest)
		{
			var notificationService = GameUtilities.Communication.Registries.impl.GlobalContext.GetService<INotificationService>();
			if (notificationService == null) {
				LOGGER.LogWarning("No notification service available!");
				return;
			}
			// Requires quest and its RewardDefinition to be non-null.
			notificationService.SchedulePushNotification(quest.Id, TEMPLATE_ID, quest.RewardDefinition.DurationInSeconds, false);
		}
	}
}
