/*
 * Signal type whose payload is an IAction registered for the local player.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
    public class LocalPlayerActionRegisteredSignal : Signal<IAction> { }
}
