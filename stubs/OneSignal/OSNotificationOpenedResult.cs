// Stand-in for the OneSignal push SDK's opened-notification result: the notification opened.
public class OSNotificationOpenedResult
{
    public OSNotification notification;
}
