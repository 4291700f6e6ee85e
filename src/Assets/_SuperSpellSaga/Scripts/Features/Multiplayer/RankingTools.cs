using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    /// <summary>
    /// The local side of a PvP result. The rating itself is kept by the backend (the match reward
    /// request hands back the updated profile), so here the outcome is only logged.
    /// </summary>
    public static class RankingTools
    {
        public static void ProcessVictory()
        {
            Debug.Log("[Ranking] PvP match won");
        }

        public static void ProcessDefeat()
        {
            Debug.Log("[Ranking] PvP match lost");
        }
    }
}
