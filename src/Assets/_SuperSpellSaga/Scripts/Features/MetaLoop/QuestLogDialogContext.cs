/*
 * Carries the quest reward that a quest log dialog is opened for; the constructor only stores it.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestLogDialogContext : IDialogContext
    {
        public MapReward QuestReward;

        public QuestLogDialogContext(MapReward questReward)
        {
            QuestReward = questReward;
        }
    }
}
