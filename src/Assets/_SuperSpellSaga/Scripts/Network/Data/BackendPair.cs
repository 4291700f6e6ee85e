/*
 * Non-generic pair subclasses for string-int and int-int values, used in reward result lists.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Data {
    [Serializable]
    public class StringIntPair : BackendGenericPair<string, int> { }

    [Serializable]
    public class IntPair : BackendGenericPair<int, int> { }
}
