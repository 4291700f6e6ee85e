/*
 * Serializable payload that names the user to befriend by tag and by token.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendFriendRequest {
        public string targetUserTag;
        public string targetUserToken;
    }
}
