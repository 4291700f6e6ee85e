/*
 * Signal carrying one IGridEntry payload; the class adds no members to its base.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class HighlightGridEntrySignal : Signal<IGridEntry>
    {
    }
}
