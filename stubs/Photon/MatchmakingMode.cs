// Stand-in for the multiplayer service's MatchmakingMode: how a random join picks among the rooms that fit.
public enum MatchmakingMode : byte
{
    FillRoom = 0,
    RandomMatching = 2
}
