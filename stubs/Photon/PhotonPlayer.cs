// Stand-in for the multiplayer service's PhotonPlayer: a player with its id, nickname and custom
// properties. The only player here is the local one (PhotonNetwork.player).
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    internal PhotonPlayer(bool isLocal)
    {
        IsLocal = isLocal;
        ID = -1;
    }

    /// <summary>The player's number in its room; -1 outside a room.</summary>
    public int ID { get; internal set; }

    public string NickName { get; set; }

    public bool IsLocal { get; }

    /// <summary>Whether the player left its room for a while; the local player never is.</summary>
    public bool IsInactive { get; }

    public Hashtable CustomProperties { get; } = new Hashtable();

    /// <summary>
    /// Merges the properties into the player's (a null value removes its key). In a room the change is
    /// reported with OnPhotonPlayerPropertiesChanged on the next frame.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        CustomProperties.Merge(propertiesToSet);
        if (PhotonNetwork.inRoom)
        {
            PhotonCallbacks.Send("OnPhotonPlayerPropertiesChanged", new object[] { new object[] { this, propertiesToSet } });
        }
    }
}
