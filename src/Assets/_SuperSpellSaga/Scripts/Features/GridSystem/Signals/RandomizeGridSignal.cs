/*
 * Signal pairing a SuperSpellPlayer with a sequence of GridCoordinateVO values; it has no members
 * beyond its generic base.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class RandomizeGridSignal : Signal<SuperSpellPlayer, IEnumerable<GridCoordinateVO>>
    {
    }
}
