using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Signals
{
    /// <summary>
    /// A signal with a string payload, bound to ChangeLanguageCommand in LocalizationConfig.
    /// </summary>
    public class ChangeLanguageSignal : Signal<string> { }
}
