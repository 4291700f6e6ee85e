/*
 * Signal with a float payload, for the game returning from the background.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class GameFromBackgroundSignal : Signal<float> {
    }
}
