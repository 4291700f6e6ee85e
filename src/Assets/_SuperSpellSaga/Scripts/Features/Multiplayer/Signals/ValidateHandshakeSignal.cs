using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals
{
    /// <summary>
    /// This signal is dispatched by the <see cref="Unityutilities.Communication.Mediators.api.ISignalMediator{T}"/>
    /// when a new <see cref="TurnHandshakeVO"/> arrived and should be validated for the available data.
    /// </summary>
    /// <remarks>
    /// The triggering Mediator is Listening for the <see cref="TurnHandshakeReceivedSignal"/>, which is dispatched after a
    /// <see cref="TurnHandshakeVO"/> came in.
    /// The Validation relies on multiple Mechanics; Hashcode check, Submit Action time, ...
    /// </remarks>
    public class ValidateHandshakeSignal : Signal<ObscuredInt>
    {
        /// <summary>
        /// The payload is the turn number as ObscuredInt, not the handshake itself, so validators
        /// must look up the data for that turn.
        /// </summary>
        public ValidateHandshakeSignal()
        {
        }
    }

}
