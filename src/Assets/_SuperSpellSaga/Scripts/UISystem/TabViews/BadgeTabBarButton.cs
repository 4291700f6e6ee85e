/*
 * Animated tab button with optional localized badge text, plus Animator bools for badge visibility
 * and animation.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    public class BadgeTabBarButton : AnimatedTabBarButton
    {
        [SerializeField] private LocalizedTextComponent badgeTxt;

        public void SetBadgeText(ILocalizedText badgeText)
        {
            // The badge text component is optional in the prefab; without it, this call does
            // nothing.
            if (badgeTxt != null)
            {
                badgeTxt.SetText(badgeText);
            }
        }

        public void SetBadgeVisible(bool isVisible, bool animated)
        {
            animator.SetBool("BadgeVisible", isVisible);
            animator.SetBool("BadgeAnimated", animated);
        }
    }
}
