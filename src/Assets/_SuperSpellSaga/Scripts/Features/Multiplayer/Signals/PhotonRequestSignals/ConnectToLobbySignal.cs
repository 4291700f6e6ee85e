/*
 * A payload-free signal; dispatching it only runs the commands bound to it.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals.PhotonRequestSignals
{
    public class ConnectToLobbySignal : Signal
    {
        public ConnectToLobbySignal()
        {
        }
    }
}
