/*
 * Serializable grant of spell points to one spell slot definition of a given hero.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendSpellSlotReward {
        public string heroId;
        public int spellSlotDefinitionId;
        public int spellPoints;
    }
}
