/*
 * Signal carrying a quest and the heroes assigned to it; it is bound to StartQuestCommand, which
 * rejects a null or empty hero list.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals
{
    public class StartQuestSignal : Signal<MapReward,List<Character>>
    {
    }
}
