// Stand-in for the OneSignal push SDK's subscription state: not subscribed, so no push user id.
public class OSSubscriptionState
{
    public bool subscribed;

    public string userId;
}
