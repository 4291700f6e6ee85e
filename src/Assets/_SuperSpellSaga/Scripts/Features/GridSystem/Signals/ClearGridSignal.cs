/*
 * Signal pairing a SuperSpellPlayer with a GridEntryDestroyEventVO; the class adds no members to
 * its base.
 */
using UnityUtilities.Communication.Signals.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class ClearGridSignal : Signal<SuperSpellPlayer, GridEntryDestroyEventVO>
    {
    }
}
