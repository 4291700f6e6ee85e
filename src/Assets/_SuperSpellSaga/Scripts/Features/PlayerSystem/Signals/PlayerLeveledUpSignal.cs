using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals
{
    /// <summary>
    ///     Is dispatched when a player has leveled up.
    /// </summary>
    public class PlayerLeveledUpSignal : Signal<PlayerLevelUpVO>
    {
    }
}
