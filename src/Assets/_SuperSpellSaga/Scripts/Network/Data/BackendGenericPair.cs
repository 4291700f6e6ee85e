/*
 * Serializable pair of two typed values; concrete subclasses fix the type arguments.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class BackendGenericPair<TFirst, TSecond> {
        public TFirst valueOne;
        public TSecond valueTwo;
    }
}
