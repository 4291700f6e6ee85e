/*
 * Parameterless signal for application quit; listeners receive no payload.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class ApplicationQuitSignal : Signal {
    }
}
