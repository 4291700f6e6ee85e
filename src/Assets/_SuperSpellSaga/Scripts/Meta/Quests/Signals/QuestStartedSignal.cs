/*
 * Signal dispatched with a quest once the backend confirms that it started.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class QuestStartedSignal : Signal<MapReward>
    {
    }
}
