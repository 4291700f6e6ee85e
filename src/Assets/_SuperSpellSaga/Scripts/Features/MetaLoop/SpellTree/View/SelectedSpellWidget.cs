/*
 * Panel for the currently picked spell. It shows the spell's widget, name, mana-type icon and
 * header colour, and offers select, info and upgrade buttons. SetSpell fills in the fixed parts
 * and then calls UpdateUI, which picks the visible buttons; UpdateUI must run again whenever the
 * spell's activation or spell points change. Button presses are forwarded to an IEventDelegate set
 * by the owner. Handlers are attached in InitializeWidget and removed, along with the delegate, in
 * DestroyWidget.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Components;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    [RequireComponent(typeof(RectTransform))]
    public class SelectedSpellWidget : AWidget
    {
        /// <summary>
        /// Null until SetSpell runs; the user-action handlers ignore clicks while it is null.
        /// </summary>
        public SpellVO Spell { get; private set; }

        /// <summary>
        /// The callbacks carry no arguments, so the receiver reads the spell back from Spell.
        /// </summary>
        public interface IEventDelegate
        {
            void OnShowInfo();
            void OnSelect();
        }

        [SerializeField]
        [PrefabLink]
        private SpellWidget spellWidget;
        [SerializeField]
        private Image headerBackground;
        [SerializeField]
        private Image manaTypeIcon;
        [SerializeField]
        private TextMeshProUGUI spellNameTxt;
        [SerializeField]
        [PrefabLink]
        private LabelButton selectButton;
        [SerializeField]
        [PrefabLink]
        private LabelButton infoButton;
        [SerializeField]
        [PrefabLink]
        private LabelButton upgradeButton;

        /// <summary>
        /// Optional; when no delegate is set, clicks do nothing.
        /// </summary>
        private IEventDelegate eventDelegate;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            infoButton.SetLabel(new LocalizedText("button_info_spellTree"));
            selectButton.SetLabel(new LocalizedText("button_select_spellTree"));
            upgradeButton.SetLabel(new LocalizedText("button_upgrade_spellTree"));
            infoButton.ClickCallback += UserActionInfo;
            selectButton.ClickCallback += UserActionSelect;
            // Upgrade is bound to the info handler, so both buttons end in OnShowInfo.
            upgradeButton.ClickCallback += UserActionInfo;
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();
            eventDelegate = null;
            infoButton.ClickCallback -= UserActionInfo;
            selectButton.ClickCallback -= UserActionSelect;
            upgradeButton.ClickCallback -= UserActionInfo;
        }

        public void SetSpell(SpellVO spell)
        {
            this.Spell = spell;
            this.spellWidget.SetSpell(spell);
            // The spell must not be null, since its definition is read right away.
            var spellDefinition = spell.SpellDefinition;
            this.spellNameTxt.SetLocalizedText(new LocalizedText(spellDefinition.Description.Name));
            this.manaTypeIcon.sprite = spellDefinition.ManaType.UiIcon;
            this.headerBackground.color = spellDefinition.ManaType.ManaColor;
            UpdateUI();
        }

        public void UpdateUI()
        {
            this.spellWidget.UpdateUI();
            // Select is offered only for spells not yet activated.
            selectButton.gameObject.SetActive(Spell.IsActivated == false);
            bool canUpgrade = Spell.HasEnoughSpellPointsForUpgrade();
            // Upgrade and info are shown exclusively: exactly one is visible, depending on whether
            // there are enough spell points.
            upgradeButton.gameObject.SetActive(canUpgrade);
            infoButton.gameObject.SetActive(canUpgrade == false);
        }

        public void SetEventDelegate(IEventDelegate eventDelegate)
        {
            this.eventDelegate = eventDelegate;
        }

        public void UserActionInfo()
        {
            if (Spell != null && eventDelegate != null)
            {
                eventDelegate.OnShowInfo();
            }
        }

        public void UserActionSelect()
        {
            if (Spell != null && eventDelegate != null)
            {
                eventDelegate.OnSelect();
            }
        }

        public void SetOutsideClickCloseEnabled(bool isEnabled)
        {
            // Relies on a QuickTouchOutside component on the same GameObject.
            GetComponent<QuickTouchOutside>().enabled = isEnabled;
        }
    }
}
