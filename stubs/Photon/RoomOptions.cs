// Stand-in for the multiplayer service's RoomOptions: the settings and first custom properties of a
// room to create.
using ExitGames.Client.Photon;

public class RoomOptions
{
    public byte MaxPlayers { get; set; }

    /// <summary>Milliseconds that a player who left stays in the room (-1: for ever).</summary>
    public int PlayerTtl { get; set; }

    /// <summary>Milliseconds that the room stays after the last player left (-1: for ever).</summary>
    public int EmptyRoomTtl { get; set; }

    /// <summary>The keys of the custom room properties that the lobby lists and filters by.</summary>
    public string[] CustomRoomPropertiesForLobby { get; set; }

    public Hashtable CustomRoomProperties { get; set; }
}
