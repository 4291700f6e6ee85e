using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

// ReSharper disable once CheckNamespace
namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals
{
    /// <summary>
    /// This signal is dispatched by the <see cref="Unityutilities.Communication.Mediators.api.ISignalMediator{T}"/> 
    /// when the hash code check for an synchronous turn failed.
    /// </summary>
    /// <remarks>
    /// The triggering Mediator is Listening for the <see cref="TurnHandshakeReceivedSignal"/>, which is dispatched after a
    /// <see cref="TurnHandshakeVO"/> came in.
    /// The Hash code check compares the provided value in the VO with the local calculated hash code.
    /// </remarks>
    public class HandshakeHashMismatchOccuredSignal : Signal<ObscuredInt>
    {
        /// <summary>
        /// Carries the turn number as ObscuredInt for listeners that react to a mismatch.
        /// </summary>
        public HandshakeHashMismatchOccuredSignal()
        {
        }
    }
}
