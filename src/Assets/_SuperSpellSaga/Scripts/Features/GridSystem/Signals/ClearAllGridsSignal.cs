/*
 * Parameterless signal type with no payload and no members of its own.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class ClearAllGridsSignal : Signal
    {
    }
}
