/*
 * Serializable spell in a hero's spell tree: slot definition, spent and available spell points,
 * level and slot index.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendSpell {
        public string id;
        public int spellSlotDefinitionId;
        public int spentSpellPoints;
        public int spellPoints;
        public int level;
        public int slotIndex;
    }
}
