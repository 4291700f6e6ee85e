/*
 * Float signal that TimerService listens to; its payload advances the timer clock.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class UnityUpdateSignal : Signal<float> {
    }
}
