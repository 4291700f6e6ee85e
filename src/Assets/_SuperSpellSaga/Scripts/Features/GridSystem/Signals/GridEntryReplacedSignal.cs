/*
 * Signal with a single ReplaceGridEntryVO payload and no members of its own.
 */
using UnityUtilities.Communication.Signals.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class GridEntryReplacedSignal : Signal<ReplaceGridEntryVO>
    {
    }
}
