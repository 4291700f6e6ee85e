/*
 * Serializable wrapper around one typed value, such as the tutorial progress int.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendGenericValue<T> {
        public T value;
    }
}
