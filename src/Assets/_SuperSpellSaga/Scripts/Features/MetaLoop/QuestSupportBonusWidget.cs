/*
 * Shows the quest's support bonus as a localized percentage and toggles it through the animator's
 * IsEnabled bool. SetBonus expects a value already scaled to percent, such as the one
 * GetTotalSupportBonus returns.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestSupportBonusWidget : AWidget
    {
        [SerializeField]                        private LocalizedTextComponent bonusTxt;
        [SerializeField]                        private Animator               animator;

        public void SetBonusVisibility(bool isVisible)
        {
            animator.SetBool("IsEnabled", isVisible);
        }

        public void SetBonus(float bonus)
        {
            bonusTxt.SetText(new LocalizedPercentageBonus(bonus));
        }
    }
}
