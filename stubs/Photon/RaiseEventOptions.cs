// Stand-in for the multiplayer service's RaiseEventOptions: the options of PhotonNetwork.RaiseEvent.
public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();
}
