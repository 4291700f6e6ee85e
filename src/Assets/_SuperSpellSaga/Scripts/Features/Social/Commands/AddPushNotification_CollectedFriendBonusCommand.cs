/*
 * Schedules a push notification for when the friend bonus can be collected. The public profile's
 * FriendBonusTimeLeft, read when the command runs, is passed unchanged as the scheduling time. If
 * no notification service is registered, the command logs a warning and schedules nothing.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Notifications;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Commands {
    public class AddPushNotification_CollectedFriendBonusCommand : ICommand<Reward> {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AddPushNotification_CollectedFriendBonusCommand));
        private const string TEMPLATE_ID = "PUSH_TEMPLATE_ID";

        public void Execute(Reward reward) {
            INotificationService notificationService = GlobalContext.GetService<INotificationService>();
            if (notificationService == null) {
                LOGGER.LogWarning("No notification service available!");
                return;
            }

            int timeLeft = GlobalContext.GetModel<IGameState>().Profile.PublicProfile.FriendBonusTimeLeft.Value;

            notificationService.SchedulePushNotification("FRIEND_BONUS_READY_TO_COLLECT", TEMPLATE_ID, timeLeft, false);
        }
    }
}
