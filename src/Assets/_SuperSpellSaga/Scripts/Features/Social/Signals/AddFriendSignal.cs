/*
 * Signal type whose dispatches carry two strings; UrlManager sends a tag and a token with it.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Signals
{
    public class AddFriendSignal : Signal<string, string>
    {
    }
}
