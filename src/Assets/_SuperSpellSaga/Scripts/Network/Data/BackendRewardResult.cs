/*
 * Serializable outcome of a reward: the updated user, currency and stage point gains, runes per
 * hero definition, spell point rewards and new map rewards per slot id.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {

    [Serializable]
    public class BackendRewardResult {
        public BackendUser user;
        public bool wasExtendedMatchReward;
        public int hardCurrency;
        public int softCurrency;
        public int stagePoints;
        public List<IntPair> heroDefinitionIdToRunesList;
        public List<BackendSpellSlotReward> spellSlotRewardsList;
        public List<StringIntPair> mapSlotIdToMapRewardDefinitionIdList;
    }
}
