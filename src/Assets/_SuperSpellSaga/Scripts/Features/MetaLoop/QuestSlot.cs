/*
 * Plain data for one quest hero slot: its fixed mana requirement (null accepts any hero), a
 * main-slot flag, and a hero that can change.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestSlot
    {
        public readonly bool IsMainSlot;
        public readonly ManaDefinition ManaType;

        public Character AssignedHero { get; set; }

        public QuestSlot(ManaDefinition manaType, bool isMainSlot)
        {
            ManaType = manaType;
            IsMainSlot = isMainSlot;
        }
    }
}
