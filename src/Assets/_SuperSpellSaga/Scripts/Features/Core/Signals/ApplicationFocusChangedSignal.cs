/*
 * Signal with a bool payload, dispatched for application focus changes.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class ApplicationFocusChangedSignal : Signal<bool> {
    }
}
