/*
 * Carries a FacebookFriend list; FacebookService dispatches it after parsing the Graph friends
 * response.
 */
namespace Assets._SuperSpellSaga.Scripts.Facebook {
    using Assets._SuperSpellSaga.Scripts.Native;
    using System.Collections.Generic;
    using UnityUtilities.Communication.Signals.impl;

    public class UpdateFacebookFriendsSignal : Signal<List<FacebookFriend>> {
    }
}
