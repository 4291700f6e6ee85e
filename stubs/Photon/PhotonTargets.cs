// Stand-in for the multiplayer service's PhotonTargets: which players of the room an RPC runs on.
public enum PhotonTargets
{
    Others,
    AllBuffered,
    OthersBuffered
}
