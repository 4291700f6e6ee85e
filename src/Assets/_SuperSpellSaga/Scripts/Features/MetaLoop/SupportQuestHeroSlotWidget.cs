/*
 * Support-slot variant that also shows the bonus percentage for the assigned hero's level and a
 * mana background icon, and blanks that text when the slot is cleared.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SupportQuestHeroSlotWidget : QuestHeroSlotWidget
    {
        private const           float   manaBackgroundIconScale = 0.6f;
        [SerializeField]        private LocalizedTextComponent slotTxt;
        [SerializeField]        private Image                  backgroundIcon;

        public override void SetHero(Character hero)
        {
            base.SetHero(hero);

            // The level bonus is scaled by 100 to a percentage, the same scaling that
            // QuestSlotListWidget.GetTotalSupportBonus uses.
            float percentage = SuperSpellTypes.GetSupportSlotBonus((int) hero.Level) * 100f;
            slotTxt.SetText(new LocalizedPercentageBonus(percentage));
        }

        public override void SetManaType(ManaDefinition manaType)
        {
            base.SetManaType(manaType);
            
            if (manaType != null)
            {
                backgroundIcon.sprite = manaType.BackgroundIcon;
                backgroundIcon.SetNativeSize();
                // Resized from native size on each call, so a 200×200 sprite ends at 120×120
                // without compounding.
                backgroundIcon.rectTransform.sizeDelta *= manaBackgroundIconScale;
            }
        }

        public override void ClearSlot()
        {
            base.ClearSlot();
            slotTxt.SetText(EmptyText.Instance);
        }
    }
}
