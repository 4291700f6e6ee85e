/*
 * Implements the notification service on the OneSignal SDK. Init loads stored notification ids and
 * starts the SDK; SchedulePushNotification posts a templated notification for this device's player
 * id and remembers the returned id under a type given by the caller; Delete drops that id and asks
 * the OneSignal REST endpoint to cancel the notification. Init has to run first, because the
 * storage and the SDK handlers are created there. Opened and received notifications are only
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BestHTTP;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using OneSignalPush.MiniJSON;
using RSG;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Notifications
{
    public class OneSignalNotificationService : INotificationService
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(OneSignalNotificationService));

        public const string APP_ID = "YOUR_ONESIGNAL_APP_ID";
        
        /// <summary>
        /// Minimum scheduling delay in seconds; shorter delays are dropped.
        /// </summary>
        public const int MIN_NOTIFICATION_DELAY = 300;
        
        private IPromise _receivedPlayerIdPromise;

        private NotificationStorage notificationStorage;
        
        /// <summary>
        /// Format slots: {0} is the notification id and {1} is the app id.
        /// </summary>
        private const string DELETE_URL = "https://onesignal.com/api/v1/notifications/{0}?app_id={1}";

        public void Init()
        {
            LOGGER.LogInfo("Initializing One Signal Notification Service!");

            notificationStorage = new NotificationStorage();
            notificationStorage.Init();

            // SDK logging is switched off at both levels.
            OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.NONE, OneSignal.LOG_LEVEL.NONE);
            // Auto-prompt is off, so permission is asked only through
            // RegisterForPushNotifications; launch URLs open in-app.
            OneSignal
                .StartInit(APP_ID)
                .Settings(
                    new Dictionary<string, bool>
                    {
                        {"kOSSettingsAutoPrompt", false},
                        {"kOSSettingsInAppLaunchURL", true}
                    })
                .HandleNotificationOpened(OnNotificationOpened)
                .HandleNotificationReceived(OnNotificationReceived)
                .EndInit();
            // Notifications arriving while the app is in focus are not displayed.
            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.None;
        }

        public void Dispose()
        {
        }

        public void ClearNotificationShade()
        {
            OneSignal.ClearOneSignalNotifications();
        }

        /// <summary>
        /// The local mapping is removed before the network call, so even a failed delete forgets
        /// the id; if no id is stored for type, nothing is sent.
        /// </summary>
        public void Delete(string type)
        {
            try
            {
                string notificationId = notificationStorage.RemoveNotification(type);
                if (string.IsNullOrEmpty(notificationId))
                {
                    return;
                }
                var uri = new Uri(string.Format(DELETE_URL, notificationId, APP_ID));
                var deleteRequest = new HTTPRequest(uri, HTTPMethods.Delete, (HTTPRequest request, HTTPResponse response) =>
                {
                    // A null response means the request did not complete; the log includes the
                    // exception when one exists.
                    if (response == null)
                    {
                        if (request.Exception == null)
                        {
                            LOGGER.LogWarning("Failed to delete push notification! Request State: {0}",
                                request.State);
                            return;
                        }
                        LOGGER.LogWarning(
                            "Failed to delete push notification! Request State: {0} - Exception: {1} - Exception-Type: {2}",
                            request.State, request.Exception.Message, request.Exception.GetType());
                        return;
                    }
                    // Any non-null response, whatever its status, reaches this log.
                    LOGGER.LogInfo("Deleted push notification successful!");
                })
                {
                    // Both the connect timeout and the overall timeout are 30 seconds.
                    ConnectTimeout = TimeSpan.FromSeconds(30),
                    Timeout = TimeSpan.FromSeconds(30)
                };
                deleteRequest.Send();
            }
            catch (Exception exception)
            {
                LOGGER.LogError("{0}\n{1}", exception.Message, exception.StackTrace);
            }
        }

        public void RegisterForPushNotifications()
        {
            // Prompts only once: if the SDK reports the user has already been prompted, nothing
            // happens.
            if (OneSignal.GetPermissionSubscriptionState().permissionStatus.hasPrompted)
            {
                LOGGER.LogInfo("Already promted for notifications!");
                return;
            }
            LOGGER.LogInfo("Prompting user for push notifications!");
            OneSignal.RegisterForPushNotifications();
        }

        public void SchedulePushNotification(string type, string templateId, int delay, bool lastActive = false)
        {
            // For example, a delay of 299 is skipped and a delay of 300 is scheduled.
            if (delay < MIN_NOTIFICATION_DELAY)
            {
                LOGGER.LogInfo("Will not schedule notification with template '{0}' since the notification delay is too short ({1})!", templateId, delay);
                return;
            }
            
            var state = OneSignal.GetPermissionSubscriptionState ();
            // Scheduling requires the device to be subscribed; otherwise the method only logs.
            if (!state.subscriptionStatus.subscribed)
            {
                LOGGER.LogInfo("Cannot schedule notification with template '{0}' since user is not subscribed to OneSignal yet!", templateId);
                return;
            }
            
            OSPermissionSubscriptionState s = OneSignal.GetPermissionSubscriptionState ();
            string userId = s.subscriptionStatus.userId;
            
            LOGGER.LogInfo("Scheduling notification with template {0} for user: {1}", templateId, userId);

            Dictionary<string, object> notificationData = new Dictionary<string, object>();
            notificationData["include_player_ids"] = new List<string> { userId };
            notificationData["template_id"] = templateId;
            // The send time is the current UTC time plus delay seconds, formatted with the
            // invariant universal full date/time pattern.
            notificationData["send_after"] = DateTime.Now.ToUniversalTime().AddSeconds(delay).ToString("U", CultureInfo.InvariantCulture);
            if (lastActive)
            {
                notificationData["delayed_option"] = "last-active";
            }
            
            // The success callback captures type, so the returned id is stored under it.
            OneSignal.PostNotification(notificationData, response => OnPostNotificationSuccess(response, type), OnPostNotificationFailure);
        }

        private void OnPostNotificationSuccess(Dictionary<string, object> response, string type)
        {
            LOGGER.LogInfo("Posted OneSignal Notification successfully!\n{0}",
                new StringAction(() => { return Json.Serialize(response); }));
            // The response must contain an id entry, or the lookup throws before anything is
            // stored; storing overwrites any id kept earlier for the same type.
            string notificationId = response["id"].ToString();
            notificationStorage.AddNotification(type, notificationId);
        }

        private static void OnPostNotificationFailure(Dictionary<string, object> response)
        {
            LOGGER.LogWarning("Failed to post OneSignal Notification!\n{0}", 
                new StringAction(() =>{ return Json.Serialize(response); }));
        }

        private static void OnNotificationOpened(OSNotificationOpenedResult result)
        {
            LOGGER.LogInfo("Player opened Notification");
            string message = result.notification.payload.body;
            LOGGER.LogInfo("Player notification: {0}", message);
        }

        private static void OnNotificationReceived(OSNotification notification)
        {
            LOGGER.LogInfo("OnNotificationReceived");
            string message = notification.payload.body;
            LOGGER.LogInfo("Player notification: {0}", message);
        }
    }
}
