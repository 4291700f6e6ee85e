/*
 * Button for one tab that shows a localized label and icon, colours its text by selection state,
 * and reports clicks with its TabPanel. Setup applies the label and icon only where both the
 * component and the value exist, then resets the button to unselected. SetSelected recolours
 * tabTxt and calls OnSelected, and subclasses override it to add visuals. OnClick forwards the Tab
 * property through OnClicked.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    public class TabBarButton : BaseButton
    {
        [Serializable]
        public class ClickEvent : UnityEvent<TabPanel> { }
        public ClickEvent OnClicked;

        public Action<bool> OnSelected;

        [SerializeField] private LocalizedTextComponent labelTxt;

        [SerializeField] private TextMeshProUGUI tabTxt;
        [SerializeField] private Image icon;

        public Color UnSelectedLabelColor = Color.cyan;
        public Color SelectedLabelColor = Color.white;

        /// <summary>
        /// TabPanel assigns this when it instantiates the button; OnClick passes it through
        /// unchanged, so clicks carry null if it is never set.
        /// </summary>
        public TabPanel Tab { get; set; }

        public void Setup(ILocalizedText label, Sprite tabIcon)
        {
            if (labelTxt != null && label != null)
            {
                labelTxt.SetText(label);
            }

            if (icon != null && tabIcon != null)
            {
                icon.sprite = tabIcon;
            }

            SetSelected(false);
        }

        public virtual void SetSelected(bool isSelected)
        {
            if (tabTxt != null)
            {
                if (isSelected)
                {
                    tabTxt.color = SelectedLabelColor;
                }
                else
                {
                    tabTxt.color = UnSelectedLabelColor;
                }
            }

            if (OnSelected != null)
            {
                OnSelected(isSelected);
            }
        }

        protected override void OnClick()
        {
            base.OnClick();

            OnClicked.Invoke(Tab);
        }
    }
}
