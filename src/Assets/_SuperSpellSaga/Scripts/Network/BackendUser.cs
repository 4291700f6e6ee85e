/*
 * Serializable player record holding linked accounts, public profile, currencies, tutorial and
 * stage progress, reward timers, friends, heroes, map slots and bought non-consumable products.
 */
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Tools;

using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Network {
    [Serializable]
    public class BackendUser {
        public string id;
        public BackendAccount account;
        /// <summary>
        /// Public view of this player as a BackendFriend; the dev set-name handler writes the same
        /// value to both name and publicProfile.name.
        /// </summary>
        public BackendFriend publicProfile;
        public string tag;
        public string friendToken;
        public string name;
        public int softCurrency;
        public int hardCurrency;
        public int tutorialProgress;
        public int areaDefinitionId;
        public int stageDefinitionId;
        public int stagePoints;
        public int winCountRewardVictoryCount;
        public int winCountRewardTimePassed;
        public int nextIdleRewardTimeLeft;
        public int nextHeroKeysTimeLeft;
        public BackendFriendList friendList;
        public List<BackendCharacter> heroList;
        public List<BackendMapSlot> mapSlotList;
        public List<int> boughtNonConsumableProducts;
    }
}
