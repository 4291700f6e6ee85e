// Stand-in for the multiplayer service client's DebugLevel (ExitGames.Client.Photon): how serious a
// message that the client reports to its listener is.
namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte
    {
        ERROR = 1
    }
}
