/*
 * Signal type whose payload is the spell chain that failed to lock in.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class SpellChainLockInFailedSignal : Signal<ISpellChain>
    {
    }
}
