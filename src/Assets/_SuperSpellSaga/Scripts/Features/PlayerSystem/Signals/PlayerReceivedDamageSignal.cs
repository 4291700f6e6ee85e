using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals
{
    /// <summary>
    ///     Is dispatched if a player received damage.
    /// </summary>
    public class PlayerReceivedDamageSignal : Signal<PlayerDamageVO>
    {
    }
}
