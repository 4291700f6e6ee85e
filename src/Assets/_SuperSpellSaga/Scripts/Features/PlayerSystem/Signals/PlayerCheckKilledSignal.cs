using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals
{
    /// <summary>
    ///     Is dispatched if an external system wants to check whether a player has been killed or not.
    /// </summary>
    public class PlayerCheckKilledSignal : Signal<SuperSpellPlayer>
    {
    }
}
