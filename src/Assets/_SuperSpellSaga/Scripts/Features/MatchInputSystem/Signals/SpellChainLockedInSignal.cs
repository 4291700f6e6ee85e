/*
 * Signal type whose payload is the spell chain that was locked in.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class SpellChainLockedInSignal : Signal<ISpellChain>
    {
    }
}
