/*
 * Signal carrying one GridSetupVO payload, with no members of its own.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class SetupGridSignal : Signal<GridSetupVO>
    {
    }
}
