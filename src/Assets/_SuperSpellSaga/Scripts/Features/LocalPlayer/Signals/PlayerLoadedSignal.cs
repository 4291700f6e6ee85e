/*
 * A signal type whose dispatches carry a single PlayerProfileVO to its listeners.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class PlayerLoadedSignal : Signal<PlayerProfileVO>
    {
    }
}
