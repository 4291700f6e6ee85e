/*
 * Deletes a quest's push notification after its map reward is collected. It uses the same Id key
 * under which AddPushNotification_QuestStartedCommand scheduled it.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Commands.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
	public class RemovePushNotification_QuestFinishedCommand : ICommand<MapReward, Reward>
	{
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (RemovePushNotification_QuestFinishedCommand));

		public void Execute(MapReward quest,  Reward reward)
		{
            // Only QUEST rewards are handled. A null reward or any other condition type, such as
            // POPUP, leaves notifications untouched.
            if (reward == null || reward.ConditionType != Definitions.EConditionType.QUEST)
                return;

			if (quest == null) return;

            var notificationService = GameUtilities.Communication.Registries.impl.GlobalContext.GetService<INotificationService>();
			if (notificationService == null) {
				LOGGER.LogWarning("No notification service available!");
				return;
			}
			notificationService.Delete(quest.Id);
		}
	}
}
