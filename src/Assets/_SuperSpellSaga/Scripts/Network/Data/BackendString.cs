/*
 * Serializable wrapper for one string value, used as the request body for hero selection and user
 * name.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendString {
        public string value;
    }
}
