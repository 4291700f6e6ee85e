/*
 * Serializable hero spell tree: its definition id and the spells in its slots.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {

    [Serializable]
    public class BackendSpellTree {
        public string id;
        public int spellTreeDefinitionId;
        public List<BackendSpell> spellSlotList;
    }
}
