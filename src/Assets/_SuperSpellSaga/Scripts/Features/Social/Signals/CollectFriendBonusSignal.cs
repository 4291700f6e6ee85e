/*
 * Signal type with no payload, so listeners receive no data when it is dispatched.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Signals
{
    public class CollectFriendBonusSignal : Signal
    {
    }
}
