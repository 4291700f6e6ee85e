/*
 * A payload-free signal; FacebookService listens to it to reload Facebook friends.
 */
namespace Assets._SuperSpellSaga.Scripts.Facebook {
    using UnityUtilities.Communication.Signals.impl;

    public class ReloadFacebookFriendsSignal : Signal {
    }
}
