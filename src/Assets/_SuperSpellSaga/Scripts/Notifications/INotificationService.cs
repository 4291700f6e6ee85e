/*
 * Declares push notification handling: registration, scheduling by type and template with an
 * integer delay, deletion by type, and clearing the notification shade.
 */
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Notifications
{
	public interface INotificationService : IService
	{
		void RegisterForPushNotifications();
		void SchedulePushNotification(string type, string templateId, int delay, bool lastActive = false);
		void Delete(string type);
		void ClearNotificationShade();
	}
}
