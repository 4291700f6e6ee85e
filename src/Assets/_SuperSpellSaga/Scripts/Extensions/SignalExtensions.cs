/*
 * Lets an untyped object be dispatched on a typed signal; a mismatched type throws
 * InvalidCastException.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Extensions
{
    public static class SignalExtensions
    {
        public static void Dispatch<T>(this Signal<T> signal, object data)
        {
            signal.Dispatch((T)data);
        }
    }
}
