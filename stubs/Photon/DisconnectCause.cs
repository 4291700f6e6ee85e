// Stand-in for the multiplayer service's DisconnectCause: why a connection could not be made or was lost.
public enum DisconnectCause
{
    /// <summary>No connection to the server could be made.</summary>
    ExceptionOnConnect
}
