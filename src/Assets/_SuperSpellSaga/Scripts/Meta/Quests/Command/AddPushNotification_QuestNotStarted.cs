/*
 * Schedules a reminder to start a quest when the player has a quest but none is running, and
 * provides a command that removes that reminder. Both use the same notification key. Both stop
 * with a warning when no notification service is registered.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Commands.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
	public class AddPushNotification_QuestNotStarted : ICommand
	{
		private const string TEMPLATE_ID = "71c3e8d8-7a31-4934-9ff5-47f0182379e3";
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (AddPushNotification_QuestNotStarted));
		/// <summary>
		/// Time of the last scheduling, in seconds since startup. It starts at 0.
		/// </summary>
		private float lastPost;

		public AddPushNotification_QuestNotStarted()
		{
		}

		public void Execute()
		{
			var notificationService = GameUtilities.Communication.Registries.impl.GlobalContext.GetService<INotificationService>();
			if (notificationService == null) {
				LOGGER.LogWarning("No notification service available!");
				return;
			}

			// Allows at most one scheduling per 180 seconds of real time per instance. With
			// lastPost at 0, a call 100 seconds after startup gives diff 100 and returns.
			var diff = Time.realtimeSinceStartup - lastPost;
			if (diff < 180) return;

			var profile = GameUtilities.Communication.Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
			if (profile == null) return;

			if (profile.HasQuest() == false) return;
			if (profile.HasRunningQuest()) return;

			lastPost = Time.realtimeSinceStartup;

			// The delay is 900, passed in the same argument slot that other commands fill with
			// durations in seconds.
			notificationService.SchedulePushNotification("QUEST_READY_TO_START", TEMPLATE_ID, 900, false);
		}
	}

	public class RemovePushNotification_QuestNotStarted : ICommand<float>
	{
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (RemovePushNotification_QuestNotStarted));

		public void Execute(float backgroundTime)
		{
			var notificationService = GameUtilities.Communication.Registries.impl.GlobalContext.GetService<INotificationService>();
			if (notificationService == null) {
				LOGGER.LogWarning("No notification service available!");
				return;
			}
			notificationService.Delete("QUEST_READY_TO_START");
		}
	}
}
