using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    /// <summary>
    /// The local side of a PvP result. The rating itself is kept by the backend (the match reward
    /// request hands back the updated profile), so here the outcome is only logged.
    /// </summary>
    public static class RankingTools
    {
        static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(RankingTools));

        public static void ProcessVictory()
        {
            LOGGER.LogInfo("PvP match won");
        }

        public static void ProcessDefeat()
        {
            LOGGER.LogInfo("PvP match lost");
        }
    }
}
