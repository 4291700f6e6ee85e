/*
 * A signal type whose dispatches carry a PlayerProfileVO; it adds nothing to
 * Signal<PlayerProfileVO>.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class PlayerProfileUpdatedSignal : Signal<PlayerProfileVO>
    {
    }
}
