/*
 * Serializable wrapper that holds a player's friends in a single list field.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {

    [Serializable]
    public class BackendFriendList {
        public List<BackendFriend> friendList;
    }
}
