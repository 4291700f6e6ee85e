/*
 * Schedules a push notification for when hero keys can next be collected, delayed by the profile's
 * NextHeroKeysTimeLeft. Without a notification service it logs a warning and stops.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Commands.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.HeroKeys
{
	public class AddPushNotification_HeroKeysReadyToCollect : ICommand
	{
		private const string TEMPLATE_ID = "c90a1bb5-17d7-4304-8199-884a1a691f5c";
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof (AddPushNotification_HeroKeysReadyToCollect));

		public AddPushNotification_HeroKeysReadyToCollect()
		{
		}

		public void Execute()
		{
			var notificationService = GameUtilities.Communication.Registries.impl.GlobalContext.GetService<INotificationService>();
			if (notificationService == null) {
				LOGGER.LogWarning("No notification service available!");
				return;
			}
			var profile = GameUtilities.Communication.Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
			var timeToWait = profile.NextHeroKeysTimeLeft.Value;
			// Clears any pending notification under the same key first, so running the command
			// again replaces the earlier schedule instead of adding another.
			notificationService.Delete("HERO_KEYS_READY_TO_COLLECT");
			notificationService.SchedulePushNotification("HERO_KEYS_READY_TO_COLLECT", TEMPLATE_ID, timeToWait, true);
		}
	}
}
