/*
 * Command that asks the globally registered notification service to clear the notifications
 * currently shown.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Notifications
{
    public class ClearNotificationShadeCommand : ICommand<float>
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ClearNotificationShadeCommand));

        public void Execute(float time)
        {
            var notificationService = GlobalContext.GetService<INotificationService>();
            // With no service registered it only logs a warning, so the command does nothing else.
            if (notificationService == null)
            {
                LOGGER.LogWarning("No notification service available!");
                return;
            }
            notificationService.ClearNotificationShade();
        }
    }
}
