/*
 * Signal carrying a MapReward together with the Reward collected from it.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class MapSlotRewardCollectedSignal : Signal<MapReward,Reward>
    {
    }
}
