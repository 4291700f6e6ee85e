/*
 * Signal carrying a MapReward; QuestConfig binds it to CollectMapRewardCommand.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class CollectMapRewardSignal : Signal<MapReward>
    {
    }
}
