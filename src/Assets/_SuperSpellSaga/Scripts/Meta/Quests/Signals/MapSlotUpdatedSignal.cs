/*
 * Signal carrying a MapSlot whose quest state changed, such as a countdown reaching zero.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class MapSlotUpdatedSignal : Signal<MapSlot>
    {
    }
}
