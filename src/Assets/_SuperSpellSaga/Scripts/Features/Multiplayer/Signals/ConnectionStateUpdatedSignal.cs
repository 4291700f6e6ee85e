/*
 * A signal that carries an EConnectionState value to whatever commands are bound to it.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals
{
    public class ConnectionStateUpdatedSignal : Signal<EConnectionState>
    {
        public ConnectionStateUpdatedSignal()
        {
        }
    }
}
