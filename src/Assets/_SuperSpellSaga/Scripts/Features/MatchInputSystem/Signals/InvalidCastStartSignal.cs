/*
 * Signal type carrying the grid coordinate of a cast start judged invalid.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class InvalidCastStartSignal : Signal<GridCoordinateVO>
    {
    }
}
