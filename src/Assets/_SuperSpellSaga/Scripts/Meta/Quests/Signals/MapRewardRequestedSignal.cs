/*
 * Signal carrying a MapReward, dispatched by SpeedUpQuestCommand after the server accepts a
 * speed-up.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class MapRewardRequestedSignal : Signal<MapReward>
    {
    }
}
