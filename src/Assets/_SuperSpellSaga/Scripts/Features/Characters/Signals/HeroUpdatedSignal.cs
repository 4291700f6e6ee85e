/*
 * Declares a signal type whose dispatches carry one Character as payload.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Signals
{
    public class HeroUpdatedSignal : Signal<Character>
    {
    }
}
