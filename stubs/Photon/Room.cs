// Stand-in for the multiplayer service's Room: the room the local client is in, on the service or, in
// offline mode, on this machine, with the local player as its only player.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class Room : RoomInfo
{
    internal Room(string name, RoomOptions options)
    {
        Name = name;
        CustomProperties.Merge(options?.CustomRoomProperties);
    }

    public string Name { get; }

    public int PlayerCount => Players.Count;

    public bool IsOpen { get; set; } = true;

    public bool IsVisible { get; set; } = true;

    internal List<PhotonPlayer> Players { get; } = new List<PhotonPlayer>();

    /// <summary>
    /// Merges the properties into the room's (a null value removes its key) and reports the change with
    /// OnPhotonCustomRoomPropertiesChanged on the next frame.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        CustomProperties.Merge(propertiesToSet);
        PhotonCallbacks.Send("OnPhotonCustomRoomPropertiesChanged", propertiesToSet);
    }
}
