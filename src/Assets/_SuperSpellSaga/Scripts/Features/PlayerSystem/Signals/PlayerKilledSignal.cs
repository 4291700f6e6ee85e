using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals
{
    /// <summary>
    ///     Is dispatched if a player has been killed.
    /// </summary>
    public class PlayerKilledSignal : Signal<SuperSpellPlayer>
    {
    }
}
