// Stand-in for the multiplayer service's RoomInfo: what is known of a room, its custom properties.
using ExitGames.Client.Photon;

public class RoomInfo
{
    internal RoomInfo()
    {
    }

    public Hashtable CustomProperties { get; } = new Hashtable();
}
