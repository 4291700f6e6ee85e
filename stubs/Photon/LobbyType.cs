// Stand-in for the multiplayer service's LobbyType: how a lobby lists and filters its rooms.
public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2
}
