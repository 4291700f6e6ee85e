namespace Assets._SuperSpellSaga.Scripts
{
    /// <summary>
    /// Where a matchmaking run of the SuperMatchmakingController stands.
    /// </summary>
    public enum EMatchmakingStates
    {
        Disconnected,
        Connecting,
        MatchStarted
    }
}
