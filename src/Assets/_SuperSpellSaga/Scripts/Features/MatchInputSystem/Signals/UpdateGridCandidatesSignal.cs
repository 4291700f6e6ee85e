/*
 * Parameterless signal asking for the grid candidates to be updated.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class UpdateGridCandidatesSignal : Signal { }
}
