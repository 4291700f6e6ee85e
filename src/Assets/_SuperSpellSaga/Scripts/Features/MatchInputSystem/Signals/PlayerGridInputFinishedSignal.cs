/*
 * Parameterless signal raised when a player's grid input finishes.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class PlayerGridInputFinishedSignal : Signal
    {
    }
}
