/*
 * Serializable hero owned by a player: definition, level, xp, elo, active flag, runes, keys and
 * spell tree.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendCharacter {
        public string id;
		public int heroDefinitionId;
		public int level;
		public int xp;
		public int elo;
        public bool active;
        public int runes;
        public int keys;
		public BackendSpellTree spellTree;
    }
}
