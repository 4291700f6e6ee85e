// Stand-in for the multiplayer service's ConnectionState: whether the client is connected.
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected
}
