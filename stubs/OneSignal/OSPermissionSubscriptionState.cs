// Stand-in for the OneSignal push SDK's permission and subscription state: never prompted, never
// subscribed.
public class OSPermissionSubscriptionState
{
    public OSPermissionState permissionStatus = new OSPermissionState();

    public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}
