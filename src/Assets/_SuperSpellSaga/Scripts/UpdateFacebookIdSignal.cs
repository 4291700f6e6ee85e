namespace Assets._SuperSpellSaga.Scripts {
    using UnityUtilities.Communication.Signals.impl;

    /// <summary>
    /// Carries the Facebook user ID of the current session to the ID update command.
    /// </summary>
    public class UpdateFacebookIdSignal : Signal<string> {
    }
}
