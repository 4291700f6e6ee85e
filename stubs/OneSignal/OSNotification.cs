// Stand-in for the OneSignal push SDK's received notification: its payload.
public class OSNotification
{
    public OSNotificationPayload payload;
}
