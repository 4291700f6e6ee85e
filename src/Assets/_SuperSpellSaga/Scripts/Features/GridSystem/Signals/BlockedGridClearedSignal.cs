/*
 * Signal carrying a BlockedGridClearVO payload; it declares no members beyond its generic base.
 */
using UnityUtilities.Communication.Signals.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class BlockedGridClearedSignal : Signal<BlockedGridClearVO>
    {
    }
}
