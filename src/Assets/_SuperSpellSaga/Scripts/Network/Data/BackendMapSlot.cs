/*
 * Serializable map slot with its definition id and reward.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendMapSlot {
        public string id;
        public int mapSlotDefinitionId;
        public BackendMapReward mapReward;

        /// <summary>
        /// The hash is the definition id alone; Equals is not overridden, so equality stays by
        /// reference.
        /// </summary>
        public override int GetHashCode() {
            return mapSlotDefinitionId;
        }
    }
}
