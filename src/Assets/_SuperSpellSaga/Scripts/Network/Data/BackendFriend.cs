/*
 * Serializable public profile of a player, used both for friends and for the user's own public
 * profile.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendFriend {
        public string tag;
        public string name;
        public int timeSinceLastSeen;
        public string facebookId;
        public int score = 0;
        public int friendBonusScore;
        public int friendBonusTimeLeft;
    }
}
