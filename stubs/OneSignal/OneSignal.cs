// Stand-in for the OneSignal push SDK: push is not available in this build. Start-up succeeds
// silently, the device is not subscribed (a test may play a subscribed device by setting the state's
// subscription), prompts and clears are accepted and dropped, and posting a notification reports
// failure on a later frame; the notifications posted are kept, in order, for a test to read
// (PostedNotifications).
using System;
using System.Collections.Generic;

public static class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE
    }

    public enum OSInFocusDisplayOption
    {
        None
    }

    public static OSInFocusDisplayOption inFocusDisplayType;

    private static readonly OSPermissionSubscriptionState State = new OSPermissionSubscriptionState();

    /// <summary>The data of each notification posted, in order.</summary>
    public static readonly List<Dictionary<string, object>> PostedNotifications = new List<Dictionary<string, object>>();

    public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel)
    {
    }

    public static Builder StartInit(string appId)
    {
        return new Builder();
    }

    public static void ClearOneSignalNotifications()
    {
    }

    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        return State;
    }

    public static void RegisterForPushNotifications()
    {
    }

    public static void PostNotification(Dictionary<string, object> data, Action<Dictionary<string, object>> onSuccess, Action<Dictionary<string, object>> onFailure)
    {
        PostedNotifications.Add(data);
        var response = new Dictionary<string, object>
        {
            { "errors", new List<string> { "Push notifications are not available in this build." } }
        };
        if (onFailure != null)
        {
            UnityEngine.StandIn.Host.RunNextFrame(() => onFailure(response));
        }
    }

    /// <summary>
    /// Collects the start-up settings and handlers; no notification ever arrives, so the handlers
    /// are kept but never called.
    /// </summary>
    public sealed class Builder
    {
        internal Builder()
        {
        }

        public Builder Settings(Dictionary<string, bool> settings)
        {
            return this;
        }

        public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
        {
            return this;
        }

        public Builder HandleNotificationReceived(Action<OSNotification> handler)
        {
            return this;
        }

        public void EndInit()
        {
        }
    }
}
