/*
 * Declares a signal type that carries no payload when dispatched.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Game.UI
{
    public class CollectRewardsSignal : Signal
    {
    }
}
