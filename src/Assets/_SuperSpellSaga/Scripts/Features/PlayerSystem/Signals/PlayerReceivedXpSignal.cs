using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals
{
    /// <summary>
    ///     Is dispatched if a player receives xp.
    /// </summary>
    public class PlayerReceivedXpSignal : Signal<PlayerXpVO>
    {
    }
}
