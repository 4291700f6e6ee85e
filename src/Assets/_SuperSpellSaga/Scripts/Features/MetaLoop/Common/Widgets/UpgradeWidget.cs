/*
 * Shows an upgrade count as a localized number in a serialized text component, and can switch the
 * widget's game object so it appears only while the count is positive.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
    public class UpgradeWidget : AWidget
    {
        [SerializeField]
        private LocalizedTextComponent amountTxt;

        public UpgradeWidget()
        {

        }

        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        public void SetUpgradeAmount(int amount, bool updateVisibility)
        {
            amountTxt.SetText(new LocalizedNumber(amount));
            // With updateVisibility set, 3 shows the widget and 0 or less hides it; otherwise only
            // the text changes and the active state stays as it was.
            if (updateVisibility)
            {
                SetVisible(amount > 0);
            }
        }
    }
}
