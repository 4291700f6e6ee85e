/*
 * Parameterless signal; listeners receive only the dispatch itself.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class ReloadGameSignal : Signal {
    }
}
