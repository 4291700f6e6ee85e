/*
 * Serializable match report: match id, both players' user and hero ids, and the winner's id.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests {
    [Serializable]
    public class BackendMatchResult {
        public string matchId;
        public string playerOneUserId;
        public string playerOneHeroId;
        public string playerTwoUserId;
        public string playerTwoHeroId;
        public string winnerId;
    }
}
