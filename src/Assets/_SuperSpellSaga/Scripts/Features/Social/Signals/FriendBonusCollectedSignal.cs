/*
 * Signal type whose dispatches carry one Reward object to every listener.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Signals
{
    public class FriendBonusCollectedSignal : Signal<Reward>
    {
        
    }
}
