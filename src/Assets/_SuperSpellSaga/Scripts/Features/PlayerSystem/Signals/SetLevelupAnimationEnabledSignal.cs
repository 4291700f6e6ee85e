using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals
{
    /// <summary>
    ///     Is dispatched when the level up animation should be enabled or disabled.
    /// </summary>
    public class SetLevelUpAnimationEnabledSignal : Signal<ObscuredBool>
    {
    }
}
