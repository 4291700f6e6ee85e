/*
 * Serializable in-app purchase record: store name, product definition id and purchase payload.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendIAPData {
        public string store;
        public int definitionId;
        public string payload;
    }
}
