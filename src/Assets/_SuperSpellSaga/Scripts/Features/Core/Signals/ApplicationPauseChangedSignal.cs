/*
 * Signal with a bool payload, dispatched for application pause changes.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class ApplicationPauseChangedSignal : Signal<bool> {
    }
}
