/*
 * Serializable reward placed on a map slot, with its definition, area, remaining time, hero slots
 * and assigned heroes.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {

    [Serializable]
    public class BackendMapReward {
		public string id;
		public int rewardDefinitionId;
        public int areaDefinitionId;
		public int timeLeft;
        public List<int> heroSlotList;
        public List<int> assignedHeroes;
    }
}
