/*
 * A signal with no payload, named for a Facebook login.
 */
namespace Assets._SuperSpellSaga.Scripts.Facebook {
    using UnityUtilities.Communication.Signals.impl;

    public class FacebookLoginSignal : Signal {
    }
}
