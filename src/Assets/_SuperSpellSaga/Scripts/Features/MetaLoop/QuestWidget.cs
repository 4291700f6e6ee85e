/*
 * Base widget that keeps the quest reward it shows; subclasses override SetQuest and read the
 * reward through Quest.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestWidget : AWidget
    {
        protected MapReward Quest { get; private set; }

        public virtual void SetQuest(MapReward quest)
        {
            Quest = quest;
        }
    }
}
