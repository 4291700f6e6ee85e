// Stand-in for the OneSignal push SDK's permission state: the player was never asked.
public class OSPermissionState
{
    public bool hasPrompted;
}
