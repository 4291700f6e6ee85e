// Stand-in for the OneSignal push SDK's notification payload: its message text.
public class OSNotificationPayload
{
    public string body;
}
