/*
 * ScriptableObject base for connection provider assets; its RequestConnection returns null unless
 * a subclass overrides it.
 */
using UnityEngine;

using Galbezo.Network.Connection;

namespace SuperSpellSaga.Network.ConnectionProvider {
    public class AUnityConnectionProvider : ScriptableObject, IBackendConnectionProvider {
        public virtual IBackendConnetion RequestConnection() {
            return null;
        }
    }
}
