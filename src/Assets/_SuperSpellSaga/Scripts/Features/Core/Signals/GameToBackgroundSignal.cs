/*
 * Parameterless signal for the game moving to the background.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class GameToBackgroundSignal : Signal {
    }
}
