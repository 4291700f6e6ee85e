/*
 * Declares a signal whose dispatch carries a TurnHandshakeVO payload; it adds no members, so
 * listeners receive the handshake that the dispatcher passes in.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals
{
    public class TurnHandshakeReceivedSignal : Signal<TurnHandshakeVO>
    {
        public TurnHandshakeReceivedSignal()
        {
        }
    }
}
