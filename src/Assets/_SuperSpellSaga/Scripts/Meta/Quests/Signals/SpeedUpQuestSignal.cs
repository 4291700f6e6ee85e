/*
 * Signal carrying a quest and its hard-currency cost; QuestConfig binds it to SpeedUpQuestCommand.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class SpeedUpQuestSignal : Signal<MapReward,int>
    {
    }
}
