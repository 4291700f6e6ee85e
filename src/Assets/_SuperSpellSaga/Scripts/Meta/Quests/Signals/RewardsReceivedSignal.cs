/*
 * Signal carrying a single Reward from the Rewards namespace.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class RewardsReceivedSignal : Signal<Rewards.Reward>
    {
    }
}
