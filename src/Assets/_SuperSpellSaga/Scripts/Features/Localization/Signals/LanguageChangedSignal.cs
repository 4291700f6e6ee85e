using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Signals
{
    /// <summary>
    /// A signal without a payload, so its listeners receive no arguments.
    /// </summary>
    public class LanguageChangedSignal : Signal { }
}
