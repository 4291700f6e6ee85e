/*
 * Registers platform services with the binder and ties global signals to the commands that answer
 * them. The notification and tracking services get Init before they are bound, so whoever resolves
 * them gets a started instance, while the two device services are bound as constructed. The
 * handler of the game services id signal is picked from the runtime platform at bind time, and the
 * remaining bindings connect background and foreground changes and several quest and reward
 * signals to the commands that add or remove push notifications.
 */
using Assets._SuperSpellSaga.Scripts.Fabric;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Social.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Social.Signals;
using Assets._SuperSpellSaga.Scripts.Meta;
using Assets._SuperSpellSaga.Scripts.Meta.HeroKeys;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Command;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Native
{
	/// <summary>
	/// Binds the services of the outside platforms (device services, identity pool, push
	/// notifications, purchase analytics) and the commands that schedule and clear the push reminders.
	/// </summary>
	public class ThirdPartyConfig : IConfigEntry
	{
		public void Bind(IBinder binder)
		{
			binder.BindService<NativeService>(new NativeService());
			binder.BindService<AmazonService>(new AmazonService());

			OneSignalNotificationService notificationService = new OneSignalNotificationService();
			notificationService.Init();
			binder.BindService<INotificationService>(notificationService);

			AnswersTrackingService answersTrackingService = new AnswersTrackingService();
			answersTrackingService.Init();
			binder.BindService<AnswersTrackingService>(answersTrackingService);

			// The game services account is game centre on iOS and play games elsewhere.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Only one of the two commands is bound in each Bind call; in the Unity editor
				// Application.platform reports an editor platform even when the build target is
				// iOS, so the else branch runs there.
				binder.SignalBinder.BindCommand(GlobalContext.GetSignal<UpdateGameServicesIdSignal>(), new UpdateGameCenterIdCommand());
			}
			else
			{
				binder.SignalBinder.BindCommand(GlobalContext.GetSignal<UpdateGameServicesIdSignal>(), new UpdateGooglePlayGamesIdCommand());
			}

			// push reminders
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<GameToBackgroundSignal>(), new AddPushNotification_QuestNotStarted());
			// The same foreground signal drives two commands here, one removing the
			// quest-not-started reminder and one clearing the notification shade.
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<GameFromBackgroundSignal>(), new RemovePushNotification_QuestNotStarted());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<GameFromBackgroundSignal>(), new ClearNotificationShadeCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<QuestStartedSignal>(), new AddPushNotification_QuestStartedCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<MapSlotRewardCollectedSignal>(), new RemovePushNotification_QuestFinishedCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<FriendBonusCollectedSignal>(), new AddPushNotification_CollectedFriendBonusCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<IdleRewardCollectedSignal>(), new AddPushNotification_IdleRewardCollectedCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<HeroKeysCollectedSignal>(), new AddPushNotification_HeroKeysReadyToCollect());
		}
	}
}
