/*
 * Signal type whose payload is the grid entry whose selection was confirmed.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class EntrySelectionConfirmedSignal : Signal<IGridEntry>
    {
    }
}
